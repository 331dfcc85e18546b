/*
 * Turns database result rows into in-memory records for server-side pattern checks, negative
 * pattern checks, other server-side filters and comments, with one F# async step per row. For the
 * negative-pattern and other-filter rows, a row handler first runs the async from
 * ApplyDefaultAsync on its stored terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp function. It
 * then runs Tabbles_decl.bg(), and only after that reads the row's columns and appends a record to
 * a list that every handler call shares. Comment rows skip the first step and start at
 * Tabbles_decl.bg(). The key-selector and group-to-list helpers read the int key of a group and
 * copy the group into an F# list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using System.Data;
using System.Diagnostics;


public static partial class sqlServerInterop
{
    /// <summary>
    /// Returns the int key of a group of pattern records, for code that groups records by id.
    /// </summary>
    [Serializable]
    internal static class PatternServerSideKeySelector
    {
      internal static int Invoke(IGrouping<int, ctPassesPatternServerSide> x) => x.Key;
    }

    /// <summary>
    /// Copies a group of pattern records into an immutable F# list, in the order the group
    /// enumerates them.
    /// </summary>
    [Serializable]
    internal static class PatternServerSideGroupToList
    {
      internal static FSharpList<ctPassesPatternServerSide> Invoke(
        IGrouping<int, ctPassesPatternServerSide> x)
      {
        return SeqModule.ToList<ctPassesPatternServerSide>((IEnumerable<ctPassesPatternServerSide>) x);
      }
    }

    /// <summary>
    /// The innermost step for a negative-pattern row: it builds one record from the captured row
    /// and appends it to the shared list.
    /// </summary>
    [Serializable]
    internal sealed class NegPatternRowAdder : 
      FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public List<sqlServerInterop.ctPassesPatternServerSideNeg> ctpassesListNeg;
      public DataRow Row;

      [DebuggerNonUserCode]
      internal NegPatternRowAdder(List<sqlServerInterop.ctPassesPatternServerSideNeg> ctpassesListNeg, DataRow Row)
      {
        this.ctpassesListNeg = ctpassesListNeg;
        this.Row = Row;
      }

      public override FSharpAsync<Unit> Invoke(Unit _arg10)
      {
        // Each cast unboxes a column. A DBNull or a value of another type throws
        // InvalidCastException when this step runs, so the whole row async fails and nothing is
        // added for that row.
        sqlServerInterop.ctPassesPatternServerSideNeg serverSideNeg = new sqlServerInterop.ctPassesPatternServerSideNeg((int) this.Row["idCt"], (string) this.Row["patternNeg"], (bool) this.Row["matchesPatternNegServerSide"]);
        // The same list is passed to every handler built for a result set, so records pile up in
        // the order the row asyncs run, not by id.
        this.ctpassesListNeg.Add(serverSideNeg);
        // Finishes the step with unit. Nothing is returned because the result lives only in the
        // shared list.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }

    /// <summary>
    /// Runs computation, then passes its unit result to binder and goes on with the async that
    /// binder returns. If computation throws, binder is never called.
    /// </summary>
    [Serializable]
    internal sealed class NegPatternBindRunner : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      [DebuggerNonUserCode]
      internal NegPatternBindRunner(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }

    /// <summary>
    /// The middle step for a negative-pattern row: it waits for Tabbles_decl.bg() and then hands
    /// over to NegPatternRowAdder for the same row.
    /// </summary>
    [Serializable]
    internal sealed class NegPatternRowsAsync : 
      FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public List<sqlServerInterop.ctPassesPatternServerSideNeg> ctpassesListNeg;
      public DataRow Row;

      [DebuggerNonUserCode]
      internal NegPatternRowsAsync(List<sqlServerInterop.ctPassesPatternServerSideNeg> ctpassesListNeg, DataRow Row)
      {
        this.ctpassesListNeg = ctpassesListNeg;
        this.Row = Row;
      }

      public override FSharpAsync<Unit> Invoke(Unit _arg9)
      {
        // This call happens only when this Invoke runs, which is after the handler's first step
        // has finished, not when the handler is built.
        FSharpAsync<Unit> computation = Tabbles_decl.bg();
        // Captures the list and the row, so each row gets its own adder.
        FSharpFunc<Unit, FSharpAsync<Unit>> fSharpFunc = new sqlServerInterop.NegPatternRowAdder(this.ctpassesListNeg, this.Row);
        sqlServerInterop.NegPatternBindRunner bindRunner = new sqlServerInterop.NegPatternBindRunner(computation, fSharpFunc);
        // MakeAsync only wraps the bind. No part of it runs until the returned async is started.
        return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) bindRunner);
      }
    }

    /// <summary>
    /// The outer bind for a negative-pattern row. It is the same as NegPatternBindRunner but chains
    /// the ApplyDefaultAsync step to NegPatternRowsAsync.
    /// </summary>
    [Serializable]
    internal sealed class NegPatternBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      [DebuggerNonUserCode]
      internal NegPatternBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }

    /// <summary>
    /// The entry point for one negative-pattern row. It maps a DataRow to an async that runs the
    /// terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp step, then Tabbles_decl.bg(), then adds the
    /// record.
    /// </summary>
    [Serializable]
    internal sealed class NegPatternRowHandler : FSharpFunc<DataRow, FSharpAsync<Unit>>
    {
      /// <summary>
      /// Applied once per row, before that row is read. If its async throws, the row's later steps
      /// and its record are skipped.
      /// </summary>
      public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
      /// <summary>
      /// The list that every row's adder fills. The caller reads it after all the row asyncs have
      /// finished.
      /// </summary>
      public List<sqlServerInterop.ctPassesPatternServerSideNeg> ctpassesListNeg;

      [DebuggerNonUserCode]
      internal NegPatternRowHandler(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, List<sqlServerInterop.ctPassesPatternServerSideNeg> ctpassesListNeg)
      {
        this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        this.ctpassesListNeg = ctpassesListNeg;
      }

      public override FSharpAsync<Unit> Invoke(DataRow r)
      {
        // The null stands for the F# unit value, the only argument a Unit-taking function gets.
        FSharpAsync<Unit> computation = sqlServerInterop.ApplyDefaultAsync(this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, null);
        // The row is captured here, not read yet, so its columns are read only after both earlier
        // steps have finished.
        FSharpFunc<Unit, FSharpAsync<Unit>> fSharpFunc = new sqlServerInterop.NegPatternRowsAsync(this.ctpassesListNeg, r);
        sqlServerInterop.NegPatternBindStep bindStep = new sqlServerInterop.NegPatternBindStep(computation, fSharpFunc);
        // Returns the chain without starting it. The caller decides when, and in what order, the
        // row asyncs run.
        return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) bindStep);
      }
    }

    [Serializable]
    internal static class NegPatternIdSelector
    {
      /// <summary>
      /// Groups negative-pattern records by NegCtIdNum.
      /// </summary>
      internal static int Invoke(ctPassesPatternServerSideNeg x) => x.NegCtIdNum;
    }

    [Serializable]
    internal static class NegPatternGroupKeySelector
    {
      /// <summary>
      /// Returns the int key of a group of negative-pattern records.
      /// </summary>
      internal static int Invoke(
        IGrouping<int, ctPassesPatternServerSideNeg> x)
      {
        return x.Key;
      }
    }

    [Serializable]
    internal static class NegPatternGroupToList
    {
      /// <summary>
      /// Copies a group of negative-pattern records into an F# list, in the order the group
      /// enumerates them.
      /// </summary>
      internal static FSharpList<ctPassesPatternServerSideNeg> Invoke(
        IGrouping<int, ctPassesPatternServerSideNeg> x)
      {
        return SeqModule.ToList<ctPassesPatternServerSideNeg>((IEnumerable<ctPassesPatternServerSideNeg>) x);
      }
    }

    /// <summary>
    /// The innermost step for an other-filter row. It works like NegPatternRowAdder but reads a
    /// filter id and a pass flag.
    /// </summary>
    [Serializable]
    internal sealed class OtherFilterRowAdder : 
      FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public List<sqlServerInterop.ctPassesOtherFilterServerSide> ctpassesOtherList;
      public DataRow Row;

      [DebuggerNonUserCode]
      internal OtherFilterRowAdder(List<sqlServerInterop.ctPassesOtherFilterServerSide> ctpassesOtherList, DataRow Row)
      {
        this.ctpassesOtherList = ctpassesOtherList;
        this.Row = Row;
      }

      public override FSharpAsync<Unit> Invoke(Unit _arg13)
      {
        // Reads the columns idCt, idServerSideFilter and passed. As with the negative-pattern
        // adder, a DBNull or a column of another type throws here and no record is added.
        sqlServerInterop.ctPassesOtherFilterServerSide other = new sqlServerInterop.ctPassesOtherFilterServerSide((int) this.Row["idCt"], (int) this.Row["idServerSideFilter"], (bool) this.Row["passed"]);
        // Appends to the list shared by every OtherFilterRowHandler call for the same result set.
        this.ctpassesOtherList.Add(other);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }

    /// <summary>
    /// Binds Tabbles_decl.bg() to OtherFilterRowAdder: the adder runs only after that async
    /// finishes without an exception.
    /// </summary>
    [Serializable]
    internal sealed class OtherFilterBindRunner : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      [DebuggerNonUserCode]
      internal OtherFilterBindRunner(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }

    /// <summary>
    /// The middle step for an other-filter row: it waits for Tabbles_decl.bg() and then adds the
    /// row's record.
    /// </summary>
    [Serializable]
    internal sealed class OtherFilterRowsAsync : 
      FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public List<sqlServerInterop.ctPassesOtherFilterServerSide> ctpassesOtherList;
      public DataRow Row;

      [DebuggerNonUserCode]
      internal OtherFilterRowsAsync(List<sqlServerInterop.ctPassesOtherFilterServerSide> ctpassesOtherList, DataRow Row)
      {
        this.ctpassesOtherList = ctpassesOtherList;
        this.Row = Row;
      }

      public override FSharpAsync<Unit> Invoke(Unit _arg12)
      {
        // Created only when this step runs, that is, after the handler's first step has finished.
        FSharpAsync<Unit> computation = Tabbles_decl.bg();
        FSharpFunc<Unit, FSharpAsync<Unit>> fSharpFunc = new sqlServerInterop.OtherFilterRowAdder(this.ctpassesOtherList, this.Row);
        sqlServerInterop.OtherFilterBindRunner bindRunner = new sqlServerInterop.OtherFilterBindRunner(computation, fSharpFunc);
        // Wraps the bind without starting it.
        return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) bindRunner);
      }
    }

    /// <summary>
    /// The outer bind for an other-filter row, chaining the ApplyDefaultAsync step to
    /// OtherFilterRowsAsync.
    /// </summary>
    [Serializable]
    internal sealed class OtherFilterBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      [DebuggerNonUserCode]
      internal OtherFilterBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }

    /// <summary>
    /// The entry point for one other-filter row, built the same way as NegPatternRowHandler.
    /// </summary>
    [Serializable]
    internal sealed class OtherFilterRowHandler : 
      FSharpFunc<DataRow, FSharpAsync<Unit>>
    {
      /// <summary>
      /// Applied with unit for each row before that row is read. A failure there skips the row's
      /// record.
      /// </summary>
      public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
      public List<sqlServerInterop.ctPassesOtherFilterServerSide> ctpassesOtherList;

      [DebuggerNonUserCode]
      internal OtherFilterRowHandler(
        FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp,
        List<sqlServerInterop.ctPassesOtherFilterServerSide> ctpassesOtherList)
      {
        this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        this.ctpassesOtherList = ctpassesOtherList;
      }

      public override FSharpAsync<Unit> Invoke(DataRow r)
      {
        // The null is the F# unit value passed to the stored function.
        FSharpAsync<Unit> computation = sqlServerInterop.ApplyDefaultAsync(this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, null);
        FSharpFunc<Unit, FSharpAsync<Unit>> fSharpFunc = new sqlServerInterop.OtherFilterRowsAsync(this.ctpassesOtherList, r);
        sqlServerInterop.OtherFilterBindStep bindStep = new sqlServerInterop.OtherFilterBindStep(computation, fSharpFunc);
        // Returns the row chain unstarted.
        return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) bindStep);
      }
    }

    [Serializable]
    internal static class OtherFilterIdSelector
    {
      /// <summary>
      /// Groups other-filter records by IdCt.
      /// </summary>
      internal static int Invoke(sqlServerInterop.ctPassesOtherFilterServerSide x) => x.IdCt;
    }

    [Serializable]
    internal static class OtherFilterGroupKeySelector
    {
      /// <summary>
      /// Returns the int key of a group of other-filter records.
      /// </summary>
      internal static int Invoke(
        IGrouping<int, sqlServerInterop.ctPassesOtherFilterServerSide> x)
      {
        return x.Key;
      }
    }

    [Serializable]
    internal static class OtherFilterGroupToList
    {
      /// <summary>
      /// Copies a group of other-filter records into an F# list, in the order the group enumerates
      /// them.
      /// </summary>
      internal static FSharpList<sqlServerInterop.ctPassesOtherFilterServerSide> Invoke(
        IGrouping<int, sqlServerInterop.ctPassesOtherFilterServerSide> x)
      {
        return SeqModule.ToList<sqlServerInterop.ctPassesOtherFilterServerSide>((IEnumerable<sqlServerInterop.ctPassesOtherFilterServerSide>) x);
      }
    }

    /// <summary>
    /// The last step for a comment row: it builds a ctComment from the row and appends it to the
    /// shared list.
    /// </summary>
    [Serializable]
    internal sealed class CommentRowAdder2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public List<Tabbles_decl.ctComment> ccos;
      public DataRow Row;

      [DebuggerNonUserCode]
      internal CommentRowAdder2(List<Tabbles_decl.ctComment> ccos, DataRow Row)
      {
        this.ccos = ccos;
        this.Row = Row;
      }

      public override FSharpAsync<Unit> Invoke(Unit _arg15)
      {
        // Takes the text from commentTextTrunc, so the record holds that column's text, whatever
        // length the query returned.
        string ccoText = (string) this.Row["commentTextTrunc"];
        DateTime dateCreated = (DateTime) this.Row["dateCreated"];
        DateTime dateModified = (DateTime) this.Row["dateModified"];
        // Unboxes the author id. A DBNull in any of these columns throws and the comment is not
        // added.
        int idUserAuthor = (int) this.Row["idUserAuthor"];
        string userName = (string) this.Row["userName"];
        // The constructor order is text, idComment, userName, author id, created date, modified
        // date, then idTaggable. Swapping the two DateTime or the int arguments would still
        // compile.
        Tabbles_decl.ctComment ccome = new Tabbles_decl.ctComment(ccoText, (int) this.Row["idComment"], userName, idUserAuthor, dateCreated, dateModified, (int) this.Row["idTaggable"]);
        this.ccos.Add(ccome);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }

    /// <summary>
    /// Runs Tabbles_decl.bg() and then CommentRowAdder2 for the same row.
    /// </summary>
    [Serializable]
    internal sealed class CommentBindRunner : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      [DebuggerNonUserCode]
      internal CommentBindRunner(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }

    /// <summary>
    /// The entry point for one comment row. Unlike the other two handlers it holds no
    /// terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp function, so comment rows have only two
    /// steps.
    /// </summary>
    [Serializable]
    internal sealed class CommentRowHandler : FSharpFunc<DataRow, FSharpAsync<Unit>>
    {
      public List<Tabbles_decl.ctComment> ccos;

      [DebuggerNonUserCode]
      internal CommentRowHandler(List<Tabbles_decl.ctComment> ccos) => this.ccos = ccos;

      public override FSharpAsync<Unit> Invoke(DataRow r)
      {
        // This is the first step for comment rows, because no termination step comes before it.
        FSharpAsync<Unit> computation = Tabbles_decl.bg();
        FSharpFunc<Unit, FSharpAsync<Unit>> fSharpFunc = new sqlServerInterop.CommentRowAdder2(this.ccos, r);
        sqlServerInterop.CommentBindRunner bindRunner = new sqlServerInterop.CommentBindRunner(computation, fSharpFunc);
        // Returns the two-step chain without starting it.
        return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) bindRunner);
      }
    }

    [Serializable]
    internal static class CommentIdSelector
    {
      /// <summary>
      /// Groups comments by ccoIdCt.
      /// </summary>
      internal static int Invoke(Tabbles_decl.ctComment x) => x.ccoIdCt;
    }

    [Serializable]
    internal static class CommentGroupKeySelector
    {
      /// <summary>
      /// Returns the int key of a group of comments.
      /// </summary>
      internal static int Invoke(IGrouping<int, Tabbles_decl.ctComment> x) => x.Key;
    }

    [Serializable]
    internal static class CommentGroupToList
    {
      /// <summary>
      /// Copies a group of comments into an F# list, in the order the group enumerates them.
      /// </summary>
      internal static FSharpList<Tabbles_decl.ctComment> Invoke(
        IGrouping<int, Tabbles_decl.ctComment> x)
      {
        return SeqModule.ToList<Tabbles_decl.ctComment>((IEnumerable<Tabbles_decl.ctComment>) x);
      }
    }

    [Serializable]
    internal sealed partial class RegisterTabbleFromRow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      /// <summary>
      /// Maps an int tag id to a phTabble. It is shared state that the rest of this partial class
      /// reads or fills.
      /// </summary>
      public Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag;
      /// <summary>
      /// Holds the logicalTabbleWithInitData for each phTabble, keyed by the phTabble instance.
      /// </summary>
      public Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData> tabbleWithInitDataOfTabble;
      /// <summary>
      /// The result row this step reads from when it runs.
      /// </summary>
      public DataRow Row;
    }
}
