// Stand-in for zlib's ZOutputStream: an inflating output stream. What is written to it is zlib
// data; at Flush it is inflated, through System.IO.Compression, into the stream it wraps.
using System;
using System.IO;
using System.IO.Compression;

namespace zlib
{
	public class ZOutputStream : Stream
	{
		private readonly Stream output;

		private readonly MemoryStream input = new MemoryStream();

		public ZOutputStream(Stream output)
		{
			this.output = output;
		}

		public override bool CanRead
		{
			get { return false; }
		}

		public override bool CanSeek
		{
			get { return false; }
		}

		public override bool CanWrite
		{
			get { return true; }
		}

		public override long Length
		{
			get { throw new NotSupportedException(); }
		}

		public override long Position
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			input.Write(buffer, offset, count);
		}

		/// <summary>
		/// Inflates what has been written since the last Flush.
		/// </summary>
		public override void Flush()
		{
			if (input.Length == 0)
			{
				return;
			}
			input.Position = 0;
			using (ZLibStream inflater = new ZLibStream(input, CompressionMode.Decompress, true))
			{
				inflater.CopyTo(output);
			}
			input.SetLength(0);
			output.Flush();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Flush();
			}
			base.Dispose(disposing);
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}
	}
}
