/*
 * protobuf-net contracts for the level data: GameLevels holds a list of GameLevel and a list of
 * LevelGroup. Each optional int is kept in a nullable field so an unset value can be told from 0.
 * The getter reads 0 for both, the Specified property reports which, and the ShouldSerialize and
 * Reset methods, which protobuf-net looks for by name, leave an unset field out of the output. The
 * lists are read-only and created with the object, so deserializing adds to them rather than
 * replacing them.
 */
using System;
using System.Collections.Generic;
using global::ProtoBuf;
using global::System.Xml.Serialization;
namespace jalvotia
{
	[global::ProtoBuf.ProtoContract(Name=@"GameLevels")]
	[global::System.Serializable]
	public class GameLevels : global::ProtoBuf.IExtensible
	{
		private readonly global::System.Collections.Generic.List<GameLevel> _Levels = new global::System.Collections.Generic.List<GameLevel>();
		/// <summary>
		/// This is field 1 on the wire; the numbers, not the names, must stay the same for existing
		/// data to load.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name=@"Levels", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<GameLevel> Levels
		{
			get { return _Levels; }
		}
	
		private readonly global::System.Collections.Generic.List<LevelGroup> _Groups = new global::System.Collections.Generic.List<LevelGroup>();
		[global::ProtoBuf.ProtoMember(2, Name=@"Groups", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<LevelGroup> Groups
		{
			get { return _Groups; }
		}
			
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit interface member: protobuf-net calls it to get or create the store that keeps
		/// fields this class does not know, so they are written back on save.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		/// <summary>
		/// Fields 2 to 4 are repeated ints; each is empty, not null, when the data omits it.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"GameLevel")]
		[global::System.Serializable]
		public class GameLevel : global::ProtoBuf.IExtensible
		{
			public GameLevel() {}
			
			private readonly global::System.Collections.Generic.List<int> _LineCounts = new global::System.Collections.Generic.List<int>();
			/// <summary>
			/// TwosComplement writes plain varints, so a negative value takes ten bytes.
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, Name=@"LineCounts", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public global::System.Collections.Generic.List<int> LineCounts
			{
				get { return _LineCounts; }
			}
	
			private readonly global::System.Collections.Generic.List<int> _RowCounts = new global::System.Collections.Generic.List<int>();
			[global::ProtoBuf.ProtoMember(3, Name=@"RowCounts", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public global::System.Collections.Generic.List<int> RowCounts
			{
				get { return _RowCounts; }
			}
	
			/// <summary>
			/// One entry per cell; GameUser.GetNewInfo builds a player copy of the same length from
			/// it.
			/// </summary>
			private readonly global::System.Collections.Generic.List<int> _Cells = new global::System.Collections.Generic.List<int>();
			[global::ProtoBuf.ProtoMember(4, Name=@"Cells", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public global::System.Collections.Generic.List<int> Cells
			{
				get { return _Cells; }
			}
	
			private int? _Index;
			[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int Index
			{
				get { return _Index ?? default(int); }
				set { _Index = value; }
			}
			/// <summary>
			/// XmlIgnore and Browsable(false) keep this flag out of XML output and property grids.
			/// </summary>
			[global::System.Xml.Serialization.XmlIgnore]
			[global::System.ComponentModel.Browsable(false)]
			public bool IndexSpecified
			{
				get { return _Index != null; }
				// Acts only when the requested state differs from the current one. Setting true on
				// an unset field stores 0, setting false clears it to null, and setting true on a
				// set field keeps its value.
				set { if (value == (_Index == null)) _Index = value ? this.Index : (int?)null; }
			}
			private bool ShouldSerializeIndex() { return IndexSpecified; }
			/// <summary>
			/// Clears through IndexSpecified, so the value returns to unset rather than to 0.
			/// </summary>
			private void ResetIndex() { IndexSpecified = false; }
			
			private int? _SquareSize;
			/// <summary>
			/// Field 1, though declared after fields 2 to 5; declaration order does not matter to
			/// the format. GameConfig.GetNextLevel and GameUser match levels by it.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"SquareSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int SquareSize
			{
				get { return _SquareSize ?? default(int); }
				set { _SquareSize = value; }
			}
			[global::System.Xml.Serialization.XmlIgnore]
			[global::System.ComponentModel.Browsable(false)]
			public bool SquareSizeSpecified
			{
				get { return _SquareSize != null; }
				set { if (value == (_SquareSize == null)) _SquareSize = value ? this.SquareSize : (int?)null; }
			}
			private bool ShouldSerializeSquareSize() { return SquareSizeSpecified; }
			private void ResetSquareSize() { SquareSizeSpecified = false; }
			
			private int? _RewardCoin;
			[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"RewardCoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int RewardCoin
			{
				get { return _RewardCoin ?? default(int); }
				set { _RewardCoin = value; }
			}
			[global::System.Xml.Serialization.XmlIgnore]
			[global::System.ComponentModel.Browsable(false)]
			public bool RewardCoinSpecified
			{
				get { return _RewardCoin != null; }
				set { if (value == (_RewardCoin == null)) _RewardCoin = value ? this.RewardCoin : (int?)null; }
			}
			private bool ShouldSerializeRewardCoin() { return RewardCoinSpecified; }
			private void ResetRewardCoin() { RewardCoinSpecified = false; }
			
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
	
		/// <summary>
		/// Matched to levels by SquareSize; field numbers start again at 1 inside each message.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"LevelGroup")]
		[global::System.Serializable]
		public class LevelGroup : global::ProtoBuf.IExtensible
		{
			public LevelGroup() {}
			
			private int? _SquareSize;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"SquareSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int SquareSize
			{
				get { return _SquareSize ?? default(int); }
				set { _SquareSize = value; }
			}
			[global::System.Xml.Serialization.XmlIgnore]
			[global::System.ComponentModel.Browsable(false)]
			public bool SquareSizeSpecified
			{
				get { return _SquareSize != null; }
				set { if (value == (_SquareSize == null)) _SquareSize = value ? this.SquareSize : (int?)null; }
			}
			private bool ShouldSerializeSquareSize() { return SquareSizeSpecified; }
			private void ResetSquareSize() { SquareSizeSpecified = false; }
			
			private int? _UnlockCoin;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"UnlockCoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int UnlockCoin
			{
				get { return _UnlockCoin ?? default(int); }
				set { _UnlockCoin = value; }
			}
			[global::System.Xml.Serialization.XmlIgnore]
			[global::System.ComponentModel.Browsable(false)]
			public bool UnlockCoinSpecified
			{
				get { return _UnlockCoin != null; }
				set { if (value == (_UnlockCoin == null)) _UnlockCoin = value ? this.UnlockCoin : (int?)null; }
			}
			private bool ShouldSerializeUnlockCoin() { return UnlockCoinSpecified; }
			private void ResetUnlockCoin() { UnlockCoinSpecified = false; }
			
			/// <summary>
			/// Repeated field 3; when the data omits it, it stays an empty list.
			/// </summary>
			private readonly global::System.Collections.Generic.List<int> _RandomLevelReward = new global::System.Collections.Generic.List<int>();
			[global::ProtoBuf.ProtoMember(3, Name=@"RandomLevelReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public global::System.Collections.Generic.List<int> RandomLevelReward
			{
				get { return _RandomLevelReward; }
			}
			
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
	
	}
	
}
