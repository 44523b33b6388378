/*
 * Defines the protobuf-net message holding saved user state: a coin total, a list of per-level
 * records, a finished count, unlocked group ids, bought product strings and a next reward time.
 * Each optional scalar keeps a nullable backing field, so "never set" stays distinct from zero.
 * Its getter returns the type's default when the value is unset. The Specified, ShouldSerialize
 * and Reset members let the serializer omit unset values. Repeated fields are get-only lists
 * created with the object, which the serializer fills in place. Fields it does not recognise are
 * held in an extension object, so they survive a read and rewrite.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace jalvotia
{
  /// <summary>
  /// Members are matched on the wire by their ProtoMember numbers, not by name. Changing a number
  /// stops old saved data from mapping onto that member.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name = @"UserInfo")]
  public class UserInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The parameterless constructor lets the serializer create an instance before filling its
    /// fields.
    /// </summary>
    public UserInfo() {}
    
    /// <summary>
    /// Null means Coin was never set. This is kept apart from an explicit 0, so an unset value can
    /// be left out of the output.
    /// </summary>
    private long? _Coin
;
    /// <summary>
    /// Field 1 is written as a plain varint (TwosComplement), so a negative value takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long Coin
    {
      // Unset reads as 0 here. Only CoinSpecified tells an unset value from a stored 0.
      get { return _Coin ?? default(long); }
      set { _Coin = value; }
    }
    /// <summary>
    /// XmlIgnore keeps this flag from being written as its own XML element, and Browsable(false)
    /// hides it in property grids.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool CoinSpecified
    {
      get { return _Coin != null; }
      // The setter acts only when the requested state differs from the current one. Setting true
      // on an unset field stores 0, the getter's default, and makes it present. Setting false
      // clears it to null. Setting true when the field already has a value, say 5, changes
      // nothing, so the 5 survives.
      set { if (value == (_Coin == null)) _Coin = value ? Coin : (long?)null; }
    }
    /// <summary>
    /// protobuf-net checks this before writing field 1, so an unset coin is omitted. ResetCoin
    /// returns the field to unset.
    /// </summary>
    private bool ShouldSerializeCoin() { return CoinSpecified; }
    private void ResetCoin() { CoinSpecified = false; }
    
    /// <summary>
    /// The list is readonly and created with the object, so LevelInfos is never null. With no
    /// setter, callers and the serializer add to this same list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<LevelInfo> _LevelInfos = new global::System.Collections.Generic.List<LevelInfo>();
    /// <summary>
    /// Field 2 writes each element as a nested LevelInfo message. An empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"LevelInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    #pragma warning disable CA2227
    public global::System.Collections.Generic.List<LevelInfo> LevelInfos
    {
      get { return _LevelInfos; }
    }
  #pragma warning restore CA2227
    
    /// <summary>
    /// This follows the same presence pattern as Coin, for field 3 as a 32-bit value.
    /// </summary>
    private int? _FinishLevelCount
;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"FinishLevelCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int FinishLevelCount
    {
      get { return _FinishLevelCount ?? default(int); }
      set { _FinishLevelCount = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool FinishLevelCountSpecified
    {
      get { return _FinishLevelCount != null; }
      // As with CoinSpecified, true on an unset count stores 0, false clears it, and a matching
      // state changes nothing.
      set { if (value == (_FinishLevelCount == null)) _FinishLevelCount = value ? FinishLevelCount : (int?)null; }
    }
    private bool ShouldSerializeFinishLevelCount() { return FinishLevelCountSpecified; }
    private void ResetFinishLevelCount() { FinishLevelCountSpecified = false; }
    
    private readonly global::System.Collections.Generic.List<int> _UnlockedGroups = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Field 4 has no IsPacked, so each id is written with its own tag. The list allows duplicates,
    /// so an id added twice is stored twice.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"UnlockedGroups", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    #pragma warning disable CA2227
    public global::System.Collections.Generic.List<int> UnlockedGroups
    {
      get { return _UnlockedGroups; }
    }
  #pragma warning restore CA2227
    
    /// <summary>
    /// Field 5 holds one string per entry. Like the other lists it has no setter, so it is changed
    /// in place.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _BoughtProducts = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(5, Name=@"BoughtProducts", DataFormat = global::ProtoBuf.DataFormat.Default)]
    #pragma warning disable CA2227
    public global::System.Collections.Generic.List<string> BoughtProducts
    {
      get { return _BoughtProducts; }
    }
  #pragma warning restore CA2227
    
    private int? _NextRewardTime
;
    /// <summary>
    /// The numbering jumps from 5 to 10. Incoming fields numbered 6 to 9 have no member here and go
    /// to the extension object.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"NextRewardTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int NextRewardTime
    {
      get { return _NextRewardTime ?? default(int); }
      set { _NextRewardTime = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool NextRewardTimeSpecified
    {
      get { return _NextRewardTime != null; }
      set { if (value == (_NextRewardTime == null)) _NextRewardTime = value ? NextRewardTime : (int?)null; }
    }
    private bool ShouldSerializeNextRewardTime() { return NextRewardTimeSpecified; }
    private void ResetNextRewardTime() { NextRewardTimeSpecified = false; }
    
    /// <summary>
    /// The explicit IExtensible implementation is where protobuf-net keeps fields the contract does
    /// not declare, so rewriting a loaded object keeps them. Storage is created only when
    /// createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    /// <summary>
    /// This stays null until an unknown field is read or storage is requested with createIfMissing.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
  
    /// <summary>
    /// LevelInfo holds one record per entry of LevelInfos. It is a separate message whose field
    /// numbers 1 to 5 are independent of the outer ones.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LevelInfo")]
    public class LevelInfo : global::ProtoBuf.IExtensible
    {
      public LevelInfo() {}
      
      /// <summary>
      /// Field 1 of the nested message uses the same nullable-presence pattern, so unset and 0 look
      /// alike through GridSize.
      /// </summary>
      private int? _GridSize
;
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"GridSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int GridSize
      {
        get { return _GridSize ?? default(int); }
        set { _GridSize = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool GridSizeSpecified
      {
        get { return _GridSize != null; }
        set { if (value == (_GridSize == null)) _GridSize = value ? GridSize : (int?)null; }
      }
      private bool ShouldSerializeGridSize() { return GridSizeSpecified; }
      private void ResetGridSize() { GridSizeSpecified = false; }
      
      /// <summary>
      /// Field 2 uses the same pattern, so a record with no index reads as LevelIndex 0.
      /// </summary>
      private int? _LevelIndex
;
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"LevelIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int LevelIndex
      {
        get { return _LevelIndex ?? default(int); }
        set { _LevelIndex = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool LevelIndexSpecified
      {
        get { return _LevelIndex != null; }
        set { if (value == (_LevelIndex == null)) _LevelIndex = value ? LevelIndex : (int?)null; }
      }
      private bool ShouldSerializeLevelIndex() { return LevelIndexSpecified; }
      private void ResetLevelIndex() { LevelIndexSpecified = false; }
      
      /// <summary>
      /// A nullable bool gives three states: unset, false and true. Only IsFinishedSpecified tells
      /// unset apart from false.
      /// </summary>
      private bool? _IsFinished
;
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"IsFinished", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public bool IsFinished
      {
        get { return _IsFinished ?? default(bool); }
        set { _IsFinished = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool IsFinishedSpecified
      {
        get { return _IsFinished != null; }
        // Setting this true on an unset value stores false, which is then written as an explicit
        // false.
        set { if (value == (_IsFinished == null)) _IsFinished = value ? IsFinished : (bool?)null; }
      }
      private bool ShouldSerializeIsFinished() { return IsFinishedSpecified; }
      private void ResetIsFinished() { IsFinishedSpecified = false; }
      
      /// <summary>
      /// Field 4 of LevelInfo is a list created with the record, never null and filled in place
      /// when read. It is written unpacked, one tag per value.
      /// </summary>
      private readonly global::System.Collections.Generic.List<int> _Cells = new global::System.Collections.Generic.List<int>();
      [global::ProtoBuf.ProtoMember(4, Name=@"Cells", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      #pragma warning disable CA2227
      public global::System.Collections.Generic.List<int> Cells
      {
        get { return _Cells; }
      }
  #pragma warning restore CA2227
      
      /// <summary>
      /// Field 5 follows the same three-state pattern as IsFinished.
      /// </summary>
      private bool? _HasGotExtraBonus
;
      [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"HasGotExtraBonus", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public bool HasGotExtraBonus
      {
        get { return _HasGotExtraBonus ?? default(bool); }
        set { _HasGotExtraBonus = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool HasGotExtraBonusSpecified
      {
        get { return _HasGotExtraBonus != null; }
        set { if (value == (_HasGotExtraBonus == null)) _HasGotExtraBonus = value ? HasGotExtraBonus : (bool?)null; }
      }
      private bool ShouldSerializeHasGotExtraBonus() { return HasGotExtraBonusSpecified; }
      private void ResetHasGotExtraBonus() { HasGotExtraBonusSpecified = false; }
      
      /// <summary>
      /// This gives the nested message its own extension storage for unknown fields, separate from
      /// the outer message's.
      /// </summary>
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      private global::ProtoBuf.IExtension extensionObject;
    }
  
  }
  
}
