/*
 * Static helpers shared by game code: destroying a transform's children, abbreviating large
 * scores, rotating a list, inflating zlib bytes into a UTF-8 string, copying a stream with an
 * optional byte limit, asserting in debug builds only, and dumping a protobuf message as indented
 * XML. Decompress relies on CopyStream to push every byte through the zlib stream and flush it
 * before reading the result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUtil
{
    public GameUtil()
    {
    }

    public static void DestoryAllChildren(Transform parent)
    {
        // Unity's Destroy is deferred to the end of the frame, so childCount and the child indices
        // stay the same while this loop runs.
        for (int i = 0; i < parent.childCount; i++)
        {
            UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
        }
    }

    public static string GetScoreString(long score)
    {
        string appendix = string.Empty;
        string scoreString = score.ToString();
        // Each branch keeps two digits past the unit, and the return splits them off as decimals
        // without rounding. For example, 1234567 has 7 digits, so it becomes "123", then "1.23M".
        // 12345 becomes "1234", then "12.34K". Scores of four digits or fewer are returned
        // unchanged.
        if (scoreString.Length > 12)
        {
            appendix = "T";
            scoreString = scoreString.Substring(0, scoreString.Length - 10);
        }
        else if (scoreString.Length > 9)
        {
            appendix = "G";
            scoreString = scoreString.Substring(0, scoreString.Length - 7);
        }
        else if (scoreString.Length > 6)
        {
            appendix = "M";
            scoreString = scoreString.Substring(0, scoreString.Length - 4);
        }
        else if (scoreString.Length > 4)
        {
            appendix = "K";
            scoreString = scoreString.Substring(0, scoreString.Length - 1);
        }
        else
        {
            return scoreString;
        }
        return scoreString.Substring(0, scoreString.Length - 2) + "." + scoreString.Substring(scoreString.Length - 2) + appendix;
    }

    /// <summary>
    /// Rotates right by one in place: [a, b, c] becomes [c, a, b]. Lists with 0 or 1 items are left
    /// unchanged.
    /// </summary>
    public static void ShiftList<T>(List<T> list)
    {
        if (list.Count <= 1)
        {
            return;
        }
        T last = list[list.Count - 1];
        for (int i = list.Count - 1; i > 0; i--)
        {
            list[i] = list[i - 1];
        }
        list[0] = last;
    }

    public static string Decompress(byte[] bytes)
    {
        using (System.IO.MemoryStream srcStream = new System.IO.MemoryStream(bytes))
        {
            using (System.IO.MemoryStream dstStream = new System.IO.MemoryStream())
            {
                // Compressed bytes are written through the zlib stream into dstStream. The result
                // is read back while the streams are still open, which relies on CopyStream's
                // final Flush.
                using (zlib.ZOutputStream stream = new zlib.ZOutputStream(dstStream))
                {
                    CopyStream(srcStream, stream);
                    dstStream.Position = 0;
                    return System.Text.Encoding.UTF8.GetString(dstStream.ToArray());
                }
            }
        }
    }

    /// <summary>
    /// With totalLength at -1 or any value of 0 or less, the copy runs until Read returns 0. A
    /// positive value caps the bytes copied. For example, 4500 reads 2000, then 2000, then 500,
    /// then stops when the count reaches 0.
    /// </summary>
    public static void CopyStream(System.IO.Stream input, System.IO.Stream output, int totalLength = -1)
    {
        byte[] buffer = new byte[2000];
        int len;
        int readLength = 2000;

        if(totalLength > 0)
        {
            readLength = totalLength > readLength ? readLength : totalLength;

        }

        while ((len = input.Read(buffer, 0, readLength)) > 0)
        {
            output.Write(buffer, 0, len);
            if (totalLength > 0)
            {
                totalLength -= len;

            }
            readLength = 2000;
            if (totalLength > 0)
            {
                readLength = totalLength > readLength ? readLength : totalLength;
            }
            else if (totalLength == 0)
            {
                break;
            }

        }
        output.Flush();
    }

    /// <summary>
    /// In release builds this never throws, whatever the condition.
    /// </summary>
    public static void Assert(bool condition, string msg)
    {
        if (Debug.isDebugBuild && !condition)
        {
            throw new System.Exception(msg);
        }
    }

    /// <summary>
    /// Uses an XmlSerializer built for T, not for proto's runtime type. The method logs the
    /// indented XML and returns the same text.
    /// </summary>
    public static string TraceProto<T>(ProtoBuf.IExtensible proto)
    {
        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
        using (System.IO.StringWriter textWriter = new System.IO.StringWriter())
        {
            using (System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(textWriter))
            {
                xmlWriter.Formatting = System.Xml.Formatting.Indented;
                serializer.Serialize(xmlWriter, proto);
                Debug.Log(textWriter.ToString());
                return textWriter.ToString();
            }
        }
    }
}
