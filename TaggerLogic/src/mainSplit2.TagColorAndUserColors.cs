/*
 * Builds F# async computations by hand as closure classes that read from a tabblesEntities
 * context. They fetch the groups a user can assign for an optional tag, a user's sorted palette
 * colors, and a tag's color record, and convert that record into a category tuple. The color reads
 * follow one chain. A Call closure passes a Delayed function to sqlServerInterop.ccr_toDel, which
 * supplies the context. The Delayed function wraps an Async closure in the builder's Delay, and
 * that closure binds Tabbles_decl.bg() before a fetch closure whose result completes the
 * activation through a Success class.
 */
using System;
using Db;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

public static partial class mainSplit2{

    internal partial class DeferredGroupsForTag:FSharpFunc<tabblesEntities, FSharpAsync<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>>{
      /// <summary>
      /// Delay postpones creating the GroupsFetchRunner until the returned async is started, so
      /// each run gets a fresh runner for the tag held by this closure and the context dd passed
      /// in.
      /// </summary>
      public override FSharpAsync<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>> Invoke(tabblesEntities dd){
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new GroupsFetchRunner(tag,dd));
      }
    }

    /// <summary>
    /// Entry point for the groups query when the tag is optional: it decides between an immediate
    /// answer and a database round trip.
    /// </summary>
    internal class GroupsForOptionalTag:FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>> {
      /// <summary>
      /// An F# option; a null reference is how None is represented here.
      /// </summary>
      public FSharpOption<Tabbles_decl.phTag> isSingleTag;
      public GroupsForOptionalTag(FSharpOption<Tabbles_decl.phTag> isSingleTag) {
        this.isSingleTag=isSingleTag;
      }
      
      public override FSharpAsync<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>  
      Invoke(Unit unitVar){
      // With None, no database work happens and the async is built directly from
      // GroupsOptionReturn with null. With Some, the tag is unwrapped and the query goes through
      // ccr_toDel, which calls DeferredGroupsForTag with a tabblesEntities.
      return (isSingleTag==null)?
      AsyncPrimitives.MakeAsync(new GroupsOptionReturn(null)):
      sqlServerInterop.ccr_toDel(new DeferredGroupsForTag(isSingleTag.Value));
      }
      
    }
    
    /// <summary>
    /// Completes an activation with a color list captured at construction, the same way the tag
    /// color path completes with its stored tuple.
    /// </summary>
    internal class ColorListSuccess:FSharpFunc<AsyncActivation<FSharpList<getColorsInPaletteOfUserSortedResult>>,AsyncReturn>{
      public FSharpList<getColorsInPaletteOfUserSortedResult> value;
      public ColorListSuccess(FSharpList<getColorsInPaletteOfUserSortedResult> value){
        this.value=value;
      }

      /// <summary>
      /// Success hands the stored list to the continuation in ctxt, so the async yields exactly the
      /// list given to the constructor.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<FSharpList<getColorsInPaletteOfUserSortedResult>> ctxt) {
        return
        AsyncActivation<FSharpList<getColorsInPaletteOfUserSortedResult>>.Success(ctxt,value)
        ;
      }
      
    }
    internal partial class ColorsForUserClosure:FSharpFunc<Unit, FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>>>{
      /// <summary>
      /// The user and context are kept so the closure's Invoke can query the colors once the bind
      /// reaches it.
      /// </summary>
      public Tabbles_decl.userData uid;
      public tabblesEntities dd;
      public ColorsForUserClosure(Tabbles_decl.userData uid, tabblesEntities dd){
        this.uid=uid;
        this.dd=dd;
      }
      
    } 
    /// <summary>
    /// Starts the source computation and then calls the binder with its unit result, so the
    /// binder's work cannot begin before the source finishes.
    /// </summary>
    internal class BindColorsContinuation:FSharpFunc<AsyncActivation<FSharpList<getColorsInPaletteOfUserSortedResult>>,AsyncReturn>{
        
      public FSharpAsync<Unit> computation; 
      public FSharpFunc<Unit, FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>>> binder;
      public BindColorsContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>>> binder){
        this.computation=computation;
        this.binder=binder;
      }
        
        /// <summary>
        /// Bind runs computation under ctxt, then invokes binder with the unit it produced and
        /// continues with the async the binder returns.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<FSharpList<getColorsInPaletteOfUserSortedResult>> ctxt){
          return 
            AsyncPrimitives.Bind<FSharpList<getColorsInPaletteOfUserSortedResult>, Unit>(ctxt,computation,binder);
        
        }
      
    }
    /// <summary>
    /// Sequences the colors query behind Tabbles_decl.bg().
    /// </summary>
    internal class ColorsForUserAsync:
      FSharpFunc<Unit, FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>>>{
      public Tabbles_decl.userData uid;
      public tabblesEntities dd;
      public ColorsForUserAsync(Tabbles_decl.userData uid, tabblesEntities dd){
        this.uid=uid;
        this.dd=dd;
      }
      
      public override FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>> Invoke(Unit unitVar)
      {
        // Tabbles_decl.bg() is evaluated each time this Invoke runs, which under Delay means once
        // per start of the outer async.
        return AsyncPrimitives.MakeAsync( 
        new BindColorsContinuation(
          Tabbles_decl.bg(),
          new ColorsForUserClosure(uid, dd)
          )
          );
        }
        
    }
    
    /// <summary>
    /// The function form that ccr_toDel expects for the colors query: it receives the context dd
    /// and captures uid.
    /// </summary>
    internal class DelayedColorsForUser:FSharpFunc<tabblesEntities, FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>>>{
      public Tabbles_decl.userData uid;
      public DelayedColorsForUser(Tabbles_decl.userData uid){
        this.uid=uid;
      }
      public override FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>> Invoke(tabblesEntities dd)
      {
      
        // Wrapping in Delay keeps bg() and the bind from being created until the async actually
        // starts.
        return
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
          new ColorsForUserAsync(
            uid, dd)
          );
                           
      }
      
    }    
    /// <summary>
    /// Outermost closure for the user colors query; invoking it with unit yields the whole deferred
    /// computation.
    /// </summary>
    internal class ColorsForUserCall:FSharpFunc<Unit, FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>>>{
      public Tabbles_decl.userData uid;
      public ColorsForUserCall(Tabbles_decl.userData uid){
        this.uid=uid;
      }
      public override FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>> Invoke(Unit unitVar)
      {
        
      // ccr_toDel supplies the tabblesEntities to DelayedColorsForUser; the query runs only when
      // the resulting async is started.
      return
      sqlServerInterop.ccr_toDel(new DelayedColorsForUser(uid));
        
      }
      
    }    

    /// <summary>
    /// Completes an activation with a stored category tuple; CategoryTupleSuccessB, C and D have
    /// the same body.
    /// </summary>
    internal class CategoryTupleSuccessA
    :FSharpFunc<AsyncActivation<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>>,AsyncReturn>{
      
    public Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int> value;
    public CategoryTupleSuccessA(Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int> value){
      this.value=value;
    }
    public override AsyncReturn Invoke(AsyncActivation<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>> ctxt) {
        return
        AsyncActivation<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>>.Success(ctxt,value)
        ;
      }
    }

    internal class CategoryTupleSuccessB
    :FSharpFunc<AsyncActivation<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>>,AsyncReturn>{
      
    public Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int> value;
    public CategoryTupleSuccessB(Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int> value){
      this.value=value;
    }
    public override AsyncReturn Invoke(AsyncActivation<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>> ctxt) {
        return
        AsyncActivation<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>>.Success(ctxt,value)
        ;
      }
    }

    internal class CategoryTupleSuccessC
    :FSharpFunc<AsyncActivation<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>>,AsyncReturn>{
      
    public Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int> value;
    public CategoryTupleSuccessC(Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int> value){
      this.value=value;
    }
    public override AsyncReturn Invoke(AsyncActivation<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>> ctxt) {
        return
        AsyncActivation<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>>.Success(ctxt,value)
        ;
      }
    }
    
    /// <summary>
    /// Completes the tag color chain with the six-part record that TagColorFetch built.
    /// </summary>
    internal class TagColorSuccess:FSharpFunc<AsyncActivation<Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>,int>>,AsyncReturn>{
      public Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>,int> value;
      public TagColorSuccess(Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>,int> value){
        this.value=value;
      }

      public override AsyncReturn Invoke(AsyncActivation<Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>,int>> ctxt) {
        return
        AsyncActivation<Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>,int>>.Success(ctxt,value)
        ;
      }
      
    }
    /// <summary>
    /// Performs the actual tag color lookup and packs the outputs into the record consumed by
    /// TagColorToCategory.
    /// </summary>
    internal class TagColorFetch:FSharpFunc<Unit, FSharpAsync<Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>,int>>>{
      public Tabbles_decl.phTag tag;
      public tabblesEntities dd;
      public TagColorFetch(Tabbles_decl.phTag tag, tabblesEntities dd){
        this.tag=tag;
        this.dd=dd;
      }
      
      public override FSharpAsync<Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>,int>> Invoke(Unit _arg5) {
      // Starting values for the by-reference outputs; each keeps its starting value unless
      // getColorOfTag assigns it.
      string funpacked=""; 
          
          Nullable<byte> ccr=null,ccg=null,ccb=null; Nullable<int> ccsaola=null;
          Nullable<int> colfound=null;
          // The tag is looked up by its name plus owner id, and all six results come back through
          // the ref arguments. The call runs synchronously inside Invoke, so it executes when the
          // bind reaches this binder.
          dd.getColorOfTag(
            tag.pgName
            ,new Nullable<int>(tag.pgIdOwner),
            ref ccr,ref ccg,ref ccb,ref funpacked,ref ccsaola, ref colfound
                    );
          // A missing found value becomes 0, so the last tuple item is never null: colfound null
          // gives 0, colfound 5 gives 5.
          int nbit=((colfound==null)?0:colfound.Value);
          // Item order is red, green, blue, the string output, the ccsaola value, then the int;
          // TagColorToCategory reads them by these positions.
          var ccd=new Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>,int>(ccr, ccg, ccb, funpacked, ccsaola,nbit);
          // The record is built eagerly, and the returned async completes at once with it.
          return 
          
          AsyncPrimitives.MakeAsync(
          new TagColorSuccess(ccd)            
          );
          
      }
      
    }

    /// <summary>
    /// Makes TagColorFetch wait for the unit computation, so the database call happens only after
    /// Tabbles_decl.bg() finishes.
    /// </summary>
    internal class BindTagColor:FSharpFunc<AsyncActivation<Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>,int>>,AsyncReturn>{
        
      public FSharpAsync<Unit> computation; 
      public FSharpFunc<Unit, FSharpAsync<Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>,int>>> binder;
      public BindTagColor(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>,int>>> binder){
        this.computation=computation;
        this.binder=binder;
      }
        
        /// <summary>
        /// Bind runs computation, passes its unit to binder, and lets the async from the binder
        /// complete ctxt with the color tuple.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>,int>> ctxt){
          return 
            AsyncPrimitives.Bind<Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>,int>,Unit>
            (ctxt,computation,binder);
          
        }
      
    }
    /// <summary>
    /// Builds the bound computation for one tag and context.
    /// </summary>
    internal class TagColorAsync:FSharpFunc<Unit, FSharpAsync<Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>,int>>>{
      public Tabbles_decl.phTag tag;
      public tabblesEntities dd;
      public TagColorAsync(Tabbles_decl.phTag tag, tabblesEntities dd){
        this.tag=tag;
        this.dd=dd;
      }
      
      public override FSharpAsync<Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>,int>> Invoke(Unit unitVar)
      {
        // A new BindTagColor and a new TagColorFetch are created on every Invoke, so nothing is
        // shared between runs.
        var l= AsyncPrimitives.MakeAsync( 
        new BindTagColor(
          Tabbles_decl.bg(),
          new TagColorFetch(tag, dd)
          )
          );
          return l;
        
      }
      
    }    
    /// <summary>
    /// The shape ccr_toDel expects: given a context, it returns a delayed tag color query.
    /// </summary>
    internal class DelayedTagColor:FSharpFunc<tabblesEntities, FSharpAsync<Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>,int>>>{
      public Tabbles_decl.phTag tag;
      public DelayedTagColor(Tabbles_decl.phTag tag){
        this.tag=tag;
      }
      public override FSharpAsync<Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>,int>> Invoke(tabblesEntities dd)
      {
      
        // Delay means TagColorAsync.Invoke, and with it Tabbles_decl.bg(), runs only when the
        // async starts, not when this function is called.
        return
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
          new TagColorAsync(tag, dd));
                           
      }
      
    }    
    
    /// <summary>
    /// Outermost closure for the tag color query; its result is typically fed to
    /// TagColorToCategory.
    /// </summary>
    internal class TagColorCall:FSharpFunc<Unit,FSharpAsync<Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>,int>>>{
      public Tabbles_decl.phTag tag;
      public TagColorCall(Tabbles_decl.phTag tag){
        this.tag=tag;
      }
      
      public override FSharpAsync<Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>,int>> Invoke(Unit unitVar)
      {
        
      // ccr_toDel calls DelayedTagColor with a tabblesEntities; what it does around that call is
      // decided there.
      return
      sqlServerInterop.ccr_toDel(new DelayedTagColor(tag));
        
      }
      
    }    
    
    /// <summary>
    /// Used by TagColorToCategory to return its computed category tuple as an already completed
    /// async.
    /// </summary>
    internal class CategoryTupleSuccessD
    :FSharpFunc<AsyncActivation<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>>,AsyncReturn>{
      
    public Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int> value;
    public CategoryTupleSuccessD(Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int> value){
      this.value=value;
    }
    public override AsyncReturn Invoke(AsyncActivation<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>> ctxt) {
        return
        AsyncActivation<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>>.Success(ctxt,value)
        ;
      }
    }
    /// <summary>
    /// Converts a tag color record into the category form: data with id, color and optional text,
    /// the bare id option, and the int passed through unchanged.
    /// </summary>
    internal class TagColorToCategory:FSharpFunc<Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>, int>, FSharpAsync<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>>> {
    /// <summary>
    /// The converter holds no state, so one shared instance serves every caller.
    /// </summary>
    internal static readonly TagColorToCategory Instance = new TagColorToCategory();
      
    public override
    FSharpAsync<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>>
      
      Invoke(
        Tuple<Nullable<byte>, Nullable<byte>, Nullable<byte>, string, Nullable<int>, int> _arg6
      )
      {
            FSharpOption<string> fsssv;
            // A null string becomes None; any other string, including an empty one, becomes Some.
            if(string.Equals(_arg6.Item4,null)){
              fsssv=null;
            }
            else{
              fsssv=FSharpOption<string>.Some(_arg6.Item4);
            }
            // Item1 to Item3 and Item5 are read through Nullable.Value, which throws
            // InvalidOperationException when a value is absent, so the record must carry all four.
            // For example, (10, 20, 30, "x", 7, 1) gives the color with RGB 10,20,30, id 7 in both
            // options, and 1 as the int.
            var category=
            new Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>(
              Tabbles_decl.categOptWithData.NewCow_some(_arg6.Item5.Value, System.Windows.Media.Color.FromRgb(_arg6.Item1.Value, _arg6.Item2.Value, _arg6.Item3.Value), fsssv), Tabbles_decl.categOpt.NewCo_some(_arg6.Item5.Value), _arg6.Item6);
            // The tuple is computed before MakeAsync, so a missing value throws during Invoke
            // instead of inside the async.
            return AsyncPrimitives.MakeAsync(new CategoryTupleSuccessD(category));
          
      }
      
    }    
}
