/*
 * Supplies value equality for a result type whose shown cases are one carrying no data and one
 * carrying an int. Both Equals overloads sort each side by whether it is a
 * Cdf_bring_explorer_on_top, reject mismatched shapes, and compare the int only when both sides
 * carry it. The object overload filters by type and then delegates to the typed overload. Nested
 * proxy classes give the debugger a view of each case's data.
 */
using System;

using Microsoft.FSharp.Core;

public static partial class Misc{

  public abstract partial class cosa_devo_fare_dopo_aver_mostrato_quick : System.IEquatable<cosa_devo_fare_dopo_aver_mostrato_quick>, System.Collections.IStructuralEquatable{

    /// <summary>
    /// Structural overload that compares the int with == and never consults comp. The 1/0 flags
    /// match when both sides or neither side are bring-explorer. For example, two distinct
    /// _Cdf_nothing instances compare equal, while a nothing compared with a bring-explorer holding
    /// 5 gives false.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp){
      if (this!=null){
        cosa_devo_fare_dopo_aver_mostrato_quick that = obj as cosa_devo_fare_dopo_aver_mostrato_quick;
        if (that!=null){
          if((((this is cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top) ? 1 : 0) == ((that is cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top) ? 1 : 0))){
            if (this is cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top){
              cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top x = (cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top)this;
              cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top y = (cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top)that;
              // Example: items 5 and 5 give true, while 5 and 7 give false.
              return  true && (x.item == y.item);
            }
            else{
               // Neither side carries data here, so a matching shape alone means equal.
               return true;
            }
          }
          else{
            return false;
          }
        }
        else{
          return false;
        }
      }
      else{
        return  (obj is null);
      }
    }
    public bool Equals(cosa_devo_fare_dopo_aver_mostrato_quick obj){
      if (this!=null){
        if (obj!=null){
          if((((this is cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top) ? 1 : 0) == ((obj is cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top) ? 1 : 0))){
            if (this is cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top){
              cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top x = (cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top)this;
              cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top y = (cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top)obj;
              return  true && (x.item == y.item);
            }
            else{
               return true;
            }
          }
          else{
            return false;
          }
        }
        else{
          return false;
        }
      }
      else{
        return  (obj is null);
      }
    }
    /// <summary>
    /// A null obj or one of another type yields false before the typed overload runs, so
    /// Equals(null) on an instance is false.
    /// </summary>
    public sealed override bool Equals(object obj){
      cosa_devo_fare_dopo_aver_mostrato_quick that = obj as cosa_devo_fare_dopo_aver_mostrato_quick;
      if (that!=null){
        return Equals(that);
      }
      else{
        return false;
      }
    }

    /// <summary>
    /// Dataless case whose constructor is internal, so instances come only from inside this
    /// assembly.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [System.Diagnostics.DebuggerTypeProxy(typeof(NothingDebugProxy))]
    internal class _Cdf_nothing : cosa_devo_fare_dopo_aver_mostrato_quick
    { internal _Cdf_nothing() : base() { }
    }
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [System.Diagnostics.DebuggerTypeProxy(typeof(BringExplorerDebugProxy))]
    public class Cdf_bring_explorer_on_top : cosa_devo_fare_dopo_aver_mostrato_quick
    { internal readonly int item;
      /// <summary>
      /// item is fixed at construction and read through Item. The constructor is internal, so
      /// callers outside the assembly cannot build this case directly.
      /// </summary>
      internal Cdf_bring_explorer_on_top(int item) : base() { this.item = item; }
      /// <summary>
      /// Marks Item as field 0 of union case 1 in FSharp.Core's mapping metadata.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public int Item{get { return this.item; }}
    }
    /// <summary>
    /// DebuggerTypeProxy shows this class's public members in place of the object's own. It exposes
    /// none, so the nothing case displays no fields.
    /// </summary>
    internal class NothingDebugProxy
    {
      internal _Cdf_nothing _obj;
      public NothingDebugProxy(cosa_devo_fare_dopo_aver_mostrato_quick._Cdf_nothing obj){
       _obj = obj;}

    }
    /// <summary>
    /// Debugger view that exposes only the wrapped case's item.
    /// </summary>
    internal class BringExplorerDebugProxy
    {
      internal Cdf_bring_explorer_on_top _obj;
      public BringExplorerDebugProxy(cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top obj){
       _obj = obj;}

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public int Item{get{ return this._obj.item; }}

    }

  }

}
