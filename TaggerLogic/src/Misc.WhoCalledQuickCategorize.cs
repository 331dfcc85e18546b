/*
 * Defines a tagged value saying where a quick-categorize request came from: a file panel carrying
 * a wnd_file_panel, an explorer window carrying an int, or one of two dataless sources. Each
 * instance stores an integer tag, 0 to 3 for the shown cases. Hashing, equality, the Is* tests and
 * Tag all branch on that tag before casting to the nested subclass that holds the payload. The
 * dataless cases are shared singletons returned by static properties, and the payload cases are
 * built by the New* factories. ToString and the debugger display format the value through F#'s %A
 * printing.
 */
using System;
using System.Diagnostics;

using Microsoft.FSharp.Core;

using B2 = Microsoft.FSharp.Core.ExtraTopLevelOperators;

public static partial class Misc{



  /// <summary>
  /// The SumType mapping lets FSharp.Core reflection, including the %A formatting below, treat this
  /// class as a union.
  /// </summary>
  [Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public class whoCalledQuickCategorize : System.IEquatable<whoCalledQuickCategorize>, System.Collections.IStructuralEquatable{
    /// <summary>
    /// Case discriminator. It is readonly and set only through the internal constructor, so a value
    /// never changes case.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Hash that stays consistent with Equals(object, comp). Payload cases mix the tag with the
    /// item's hash, and dataless cases return the tag itself, so WcqPopupMessage hashes to 2 and
    /// WcqAppliedRulesDialog to 3.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) {
      if (this != null){
        int num = 0;
        switch (this._tag)
        {
          case 0:
            whoCalledQuickCategorize.Wcq_file_panel x = (whoCalledQuickCategorize.Wcq_file_panel)this;
            num = 0;
            // With num 0 the shift term (0<<6)+(0>>2) is 0, so the result is -1640531527 plus the
            // item's hash taken through comp.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TaggerLibCSharp.wnd_file_panel>(comp, x.item) + ((num << 6) + (num >> 2)));
            break;
          case 1:
            whoCalledQuickCategorize.Wcq_explorer_window x2 = (whoCalledQuickCategorize.Wcq_explorer_window)this;
            num = 1;
            // Worked example: for item 10, (1<<6)+(1>>2) = 64, then -1640531527 + (10 + 64) =
            // -1640531453.
            num = -1640531527 + (x2.item + ((num << 6) + (num >> 2)));
            break;
          default:
            num = this._tag;
            break;
        }
        return num;
      } else {
        return 0;
      }
    }
    /// <summary>
    /// Passes FSharp.Core's generic equality comparer, so the parameterless hash matches the
    /// structural one.
    /// </summary>
    public sealed override int GetHashCode() {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Tags must match first, so a file panel never equals an explorer window. Only the payload
    /// cases then compare their items, and comp is used only for the wnd_file_panel item.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp){
      if (this!=null){
        whoCalledQuickCategorize that = obj as whoCalledQuickCategorize;
        if (that!=null){
          if(this._tag == that._tag){
            switch (this._tag) {
              case 0: {
                whoCalledQuickCategorize.Wcq_file_panel x = (whoCalledQuickCategorize.Wcq_file_panel)this;
                whoCalledQuickCategorize.Wcq_file_panel y = (whoCalledQuickCategorize.Wcq_file_panel)that;
                return  true && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TaggerLibCSharp.wnd_file_panel>(comp, x.item, y.item);
              }
              case 1: {
                whoCalledQuickCategorize.Wcq_explorer_window x = (whoCalledQuickCategorize.Wcq_explorer_window)this;
                whoCalledQuickCategorize.Wcq_explorer_window y = (whoCalledQuickCategorize.Wcq_explorer_window)that;
                return  true && (x.item == y.item);
              }
              default: {
                 // Tags 2 and 3 carry no data, so equal tags are enough.
                 return true;
              }
            }
          } else {
            return false;
          }
        } else {
          return false;
        }
      } else {
        return  (obj is null);
      }
    }
    /// <summary>
    /// Same shape as the comparer overload, except the file panel item is compared with
    /// FSharp.Core's generic equality instead of a supplied comparer.
    /// </summary>
    public bool Equals(whoCalledQuickCategorize obj){
      if (this!=null){
        if (obj!=null){
          if(this._tag == obj._tag){
            switch (this._tag) {
              case 0: {
                whoCalledQuickCategorize.Wcq_file_panel x = (whoCalledQuickCategorize.Wcq_file_panel)this;
                whoCalledQuickCategorize.Wcq_file_panel y = (whoCalledQuickCategorize.Wcq_file_panel)obj;
                return  true && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TaggerLibCSharp.wnd_file_panel>(x.item, y.item);
              }
              case 1: {
                whoCalledQuickCategorize.Wcq_explorer_window x = (whoCalledQuickCategorize.Wcq_explorer_window)this;
                whoCalledQuickCategorize.Wcq_explorer_window y = (whoCalledQuickCategorize.Wcq_explorer_window)obj;
                return  true && (x.item == y.item);
              }
              default: {
                 return true;
              }
            }
          } else {
            return false;
          }
        } else {
          return false;
        }
      } else {
        return  (obj is null);
      }
    }
    /// <summary>
    /// A null or foreign object gives false; otherwise the typed overload decides.
    /// </summary>
    public sealed override bool Equals(object obj){
      whoCalledQuickCategorize that = obj as whoCalledQuickCategorize;
      if (that!=null){
        return Equals(that);
      }
      else{
        return false;
      }
    }


    /// <summary>
    /// Shared instances for the dataless cases. The static properties return these same objects on
    /// every access, and the shown code creates no other instances with tags 2 or 3.
    /// </summary>
    internal static readonly whoCalledQuickCategorize _unique_WcqPopupMessage	 = new whoCalledQuickCategorize(2);
    internal static readonly whoCalledQuickCategorize _unique_WcqAppliedRulesDialog	 = new whoCalledQuickCategorize(3);
    /// <summary>
    /// Internal, so only this assembly chooses tags. The nested payload classes pass 0 and 1, and
    /// the singletons pass 2 and 3.
    /// </summary>
    internal whoCalledQuickCategorize(int _tag)
    {
      this._tag = _tag;
    }
    /// <summary>
    /// Factories and Is* tests come in pairs per case, and the UnionCase number on each factory
    /// matches the tag its constructor sets.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static whoCalledQuickCategorize NewWcq_file_panel(TaggerLibCSharp.wnd_file_panel item) {return new Wcq_file_panel(item);}
    [DebuggerNonUserCode]
    public bool IsWcq_file_panel{get{return _tag == 0;}}
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static whoCalledQuickCategorize NewWcq_explorer_window(int item) {return new Wcq_explorer_window(item);}
    [DebuggerNonUserCode]
    public bool IsWcq_explorer_window{get{return _tag == 1;}}
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static whoCalledQuickCategorize WcqPopupMessage{get {return _unique_WcqPopupMessage	;}}
    [DebuggerNonUserCode]
    public bool IsWcqPopupMessage{get{return _tag == 2;}}
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static whoCalledQuickCategorize WcqAppliedRulesDialog{get {return _unique_WcqAppliedRulesDialog	;}}
    [DebuggerNonUserCode]
    public bool IsWcqAppliedRulesDialog{get{return _tag == 3;}}
    [DebuggerNonUserCode]
    public int Tag {get {return _tag;}}
    /// <summary>
    /// Backs the DebuggerDisplay attributes, where the nq specifier drops the quotes around the
    /// returned string.
    /// </summary>
    [DebuggerNonUserCode]
    internal object __DebugDisplay(){
      return B2.PrintFormatToString<FSharpFunc<whoCalledQuickCategorize, string>>(new PrintfFormat<FSharpFunc<whoCalledQuickCategorize, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }
    /// <summary>
    /// Formats through F#'s %A structured printer, so the output names the case and its field.
    /// </summary>
    public override string ToString(){
      return B2.PrintFormatToString<FSharpFunc<whoCalledQuickCategorize, string>>(new PrintfFormat<FSharpFunc<whoCalledQuickCategorize, string>, Unit, string, string, whoCalledQuickCategorize>("%+A")).Invoke(this);
    }
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [System.Diagnostics.DebuggerTypeProxy(typeof(FilePanelDebugProxy))]
    public class Wcq_file_panel : whoCalledQuickCategorize
    { internal readonly TaggerLibCSharp.wnd_file_panel item;
      /// <summary>
      /// Fixes tag 0 and holds the panel. The constructor is internal, so outside code goes through
      /// NewWcq_file_panel.
      /// </summary>
      internal Wcq_file_panel(TaggerLibCSharp.wnd_file_panel item) : base(0) { this.item = item; }
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public TaggerLibCSharp.wnd_file_panel Item{get { return this.item; }}
    }
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [System.Diagnostics.DebuggerTypeProxy(typeof(ExplorerWindowDebugProxy))]
    public class Wcq_explorer_window : whoCalledQuickCategorize
    { internal readonly int item;
      /// <summary>
      /// Fixes tag 1 and stores the int that equality compares with ==.
      /// </summary>
      internal Wcq_explorer_window(int item) : base(1) { this.item = item; }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public int Item{get { return this.item; }}
    }
    /// <summary>
    /// Debugger views, attached through DebuggerTypeProxy, that surface only the wrapped item.
    /// </summary>
    internal class FilePanelDebugProxy
    {
      internal Wcq_file_panel _obj;
      public FilePanelDebugProxy(whoCalledQuickCategorize.Wcq_file_panel obj){
       _obj = obj;}

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public TaggerLibCSharp.wnd_file_panel Item{get{ return this._obj.item; }}
    }
    internal class ExplorerWindowDebugProxy
    {
      internal Wcq_explorer_window _obj;
      public ExplorerWindowDebugProxy(whoCalledQuickCategorize.Wcq_explorer_window obj){
       _obj = obj;}

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public int Item{get{ return this._obj.item; }}
    }
  }


}
