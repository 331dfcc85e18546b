/*
 * Builds the asynchronous steps that produce one large nested tuple of filter state for a file
 * panel. Two small predicates test pattern strings. FolderListComputation picks a list of
 * ctInDbFormat items from whichever ctsFromFolders case it holds. BuildResultTupleAsync then packs
 * that list, together with the open flags, extensions, tags and pattern lists it captured, into
 * the tuple. The continuation classes complete an async step at once with a value they already
 * hold, and the two bind classes chain a first async to a function that makes the next one, so
 * each step runs only after the previous one has finished.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Tabbles_decl;
using TaggerLibCSharp;

public static partial class dbFunctionsWithTransactions
{
    internal sealed partial class DefaultPatternTest : FSharpFunc<string, bool>
    {
      /// <summary>
      /// Shared instance created once by the static constructor; the predicate keeps no state, so
      /// one object can serve every caller.
      /// </summary>
      internal static readonly DefaultPatternTest Instance;

      static DefaultPatternTest()
      {
        Instance = new DefaultPatternTest();
      }
    }

    [Serializable]
    internal sealed class OptionPatternTest : FSharpFunc<string, bool>
    {
      [DebuggerNonUserCode]
      internal OptionPatternTest()
      {
      }

      /// <summary>
      /// Returns true only for a dash followed by at least one more character: "-tmp" gives true,
      /// "-" gives false, "tmp-" gives false. A null pattern throws at StartsWith instead of
      /// returning false.
      /// </summary>
      public override bool Invoke(string pat)
      {
        if (pat.StartsWith("-"))
        {
          // A lone "-" has length 1 and is rejected here, so an option needs text after the dash.
          return pat.Length > 1;
        }

        return false;
      }

      /// <summary>
      /// Set once by the static constructor and reused, since Invoke reads no fields.
      /// </summary>
      internal static readonly OptionPatternTest Instance;

      static OptionPatternTest()
      {
        Instance = new OptionPatternTest();
      }
    }

    /// <summary>
    /// Completes an async step at once with the list passed to its constructor, with no waiting and
    /// no further work.
    /// </summary>
    [Serializable]
    internal sealed class ValueContinuation : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpList<ctInDbFormat> value;

      [DebuggerNonUserCode]
      internal ValueContinuation(FSharpList<ctInDbFormat> value)
      {
        this.value = value;
      }

      /// <summary>
      /// Success hands the stored list straight to the activation's continuation, which is how
      /// MakeAsync turns a plain value into a finished async.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
      {
        return AsyncActivation<FSharpList<ctInDbFormat>>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// Same behaviour as ValueContinuation; FolderListComputation uses it for the case where open
    /// folders come with other items.
    /// </summary>
    [Serializable]
    internal sealed class CtsContinuation : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
    {
      public FSharpList<ctInDbFormat> Contents;

      [DebuggerNonUserCode]
      internal CtsContinuation(FSharpList<ctInDbFormat> cts)
      {
        this.Contents = cts;
      }

      public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
      {
        return AsyncActivation<FSharpList<ctInDbFormat>>.Success(ctxt, Contents);
      }
    }

    /// <summary>
    /// Same behaviour as ValueContinuation; FolderListComputation uses it for the case where only
    /// open folders are present.
    /// </summary>
    [Serializable]
    internal sealed class FolderCtsContinuation : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
    {
      public FSharpList<ctInDbFormat> ctsFromFolder;

      [DebuggerNonUserCode]
      internal FolderCtsContinuation(FSharpList<ctInDbFormat> ctsFromFolder)
      {
        this.ctsFromFolder = ctsFromFolder;
      }

      public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
      {
        return AsyncActivation<FSharpList<ctInDbFormat>>.Success(ctxt, ctsFromFolder);
      }
    }

    /// <summary>
    /// Turns the ctsFromFolders value captured at construction into an async that yields its item
    /// list, so the list can be fed to a later bind step.
    /// </summary>
    [Serializable]
    internal sealed class FolderListComputation : FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>>
    {
      public ctsFromFolders ctsFromFolderFilteredWithPattern;

      [DebuggerNonUserCode]
      internal FolderListComputation(ctsFromFolders ctsFromFolderFilteredWithPattern)
      {
        this.ctsFromFolderFilteredWithPattern = ctsFromFolderFilteredWithPattern;
      }

      /// <summary>
      /// Checks the two known cases in turn and wraps the chosen list in an already finished async;
      /// the unit argument is ignored.
      /// </summary>
      public override FSharpAsync<FSharpList<ctInDbFormat>> Invoke(Unit unitVar)
      {
        ctsFromFolders current = ctsFromFolderFilteredWithPattern;
        FSharpList<ctInDbFormat> items;
        // A null field also fails both type tests, because the C# is operator gives false for
        // null, and so ends in the empty-list branch.
        if (!(current is ctsFromFolders.CiSonoCartelleAperteMaAncheQUalcosAltro))
        {
          if (!(current is ctsFromFolders.CiSonoSoloCartelleAperte))
          {
            // Any case other than the two tested here yields an empty list rather than an error,
            // so later steps always get a list.
            items = FSharpList<ctInDbFormat>.Empty;
            return AsyncPrimitives.MakeAsync(new ValueContinuation(items));
          }

          // The cast is safe because the type test just above has already passed.
          ctsFromFolders.CiSonoSoloCartelleAperte ciSonoSoloCartelleAperte = (ctsFromFolders.CiSonoSoloCartelleAperte)ctsFromFolderFilteredWithPattern;
          items = ciSonoSoloCartelleAperte.item;
          return AsyncPrimitives.MakeAsync(new FolderCtsContinuation(items));
        }

        ctsFromFolders.CiSonoCartelleAperteMaAncheQUalcosAltro ciSonoCartelleAperteMaAncheQUalcosAltro = (ctsFromFolders.CiSonoCartelleAperteMaAncheQUalcosAltro)ctsFromFolderFilteredWithPattern;
        items = ciSonoCartelleAperteMaAncheQUalcosAltro.item;
        return AsyncPrimitives.MakeAsync(new CtsContinuation(items));
      }
    }

    /// <summary>
    /// Completes an async at once with the nested result tuple given to its constructor.
    /// </summary>
    [Serializable]
    internal sealed class ResultTupleContinuation : FSharpFunc<AsyncActivation<Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>>>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>> value;

      [DebuggerNonUserCode]
      internal ResultTupleContinuation(Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>> value)
      {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>>> ctxt)
      {
        return AsyncActivation<Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>>>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// Holds every piece of filter state except the folder list, which arrives later as the
    /// argument of Invoke.
    /// </summary>
    [Serializable]
    internal sealed class BuildResultTupleAsync : FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>>>>
    {
      public FSharpList<phTabble> tags;

      public FSharpList<phTabble> openTagsNeg;

      public bool folderShortcutIsOpenOnClient;

      public bool isUrlIsOpen;

      public bool isTaggedIsOpen;

      public bool isAFolderIsOpen;

      public bool isNotAFolderIsOpen;

      public bool isNotTaggedIsOpen;

      public bool isNotUrlIsOpen;

      /// <summary>
      /// Optional extension name, copied unchanged into the fourth slot of the result.
      /// </summary>
      public FSharpOption<string> extName;

      public FSharpList<string> negExts;

      /// <summary>
      /// Positive and negative pattern lists end up together in the innermost pair of the result.
      /// </summary>
      public FSharpList<string> positivi;

      public FSharpList<string> patternsNeg;

      [DebuggerNonUserCode]
      internal BuildResultTupleAsync(FSharpList<phTabble> tags, FSharpList<phTabble> openTagsNeg, bool folderShortcutIsOpenOnClient, bool isUrlIsOpen, bool isTaggedIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, bool isNotTaggedIsOpen, bool isNotUrlIsOpen, FSharpOption<string> extName, FSharpList<string> negExts, FSharpList<string> positivi, FSharpList<string> patternsNeg)
      {
        this.tags = tags;
        this.openTagsNeg = openTagsNeg;
        this.folderShortcutIsOpenOnClient = folderShortcutIsOpenOnClient;
        this.isUrlIsOpen = isUrlIsOpen;
        this.isTaggedIsOpen = isTaggedIsOpen;
        this.isAFolderIsOpen = isAFolderIsOpen;
        this.isNotAFolderIsOpen = isNotAFolderIsOpen;
        this.isNotTaggedIsOpen = isNotTaggedIsOpen;
        this.isNotUrlIsOpen = isNotUrlIsOpen;
        this.extName = extName;
        this.negExts = negExts;
        this.positivi = positivi;
        this.patternsNeg = patternsNeg;
      }

      /// <summary>
      /// Only places values into the tuple; it compares or filters nothing, so its result matches
      /// its inputs slot for slot.
      /// </summary>
      public override FSharpAsync<Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>>> Invoke(FSharpList<ctInDbFormat> ctsFromFolder)
      {
        // Outer slots, in order: isNotUrlIsOpen, false, false, extName, negExts, tags,
        // openTagsNeg. Inner slots: the folder list, folderShortcutIsOpenOnClient, isUrlIsOpen,
        // isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen, then the pair
        // (positivi, patternsNeg). With isNotUrlIsOpen true, Item1 is true while Item2 and Item3
        // are false whatever was captured.
        Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>> result = new Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>>(isNotUrlIsOpen, false, false, extName, negExts, tags, openTagsNeg, new Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>(ctsFromFolder, folderShortcutIsOpenOnClient, isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen, new Tuple<FSharpList<string>, FSharpList<string>>(positivi, patternsNeg)));
        return AsyncPrimitives.MakeAsync(new ResultTupleContinuation(result));
      }
    }

    /// <summary>
    /// Runs the folder-list async first and only then passes its list to binder, usually a
    /// BuildResultTupleAsync, whose async gives the final tuple.
    /// </summary>
    [Serializable]
    internal sealed class BindComputation : FSharpFunc<AsyncActivation<Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>>>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<FSharpList<ctInDbFormat>> computation;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>>>> binder;

      [DebuggerNonUserCode]
      internal BindComputation(FSharpAsync<FSharpList<ctInDbFormat>> computation, FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>>>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      /// <summary>
      /// Bind starts computation under the same activation, so cancellation and errors from either
      /// step reach the caller's continuation.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>>> ctxt)
      {
        return AsyncPrimitives.Bind(ctxt, computation, binder);
      }
    }

    [Serializable]
    internal sealed partial class FilePanelTupleComputation : FSharpFunc<Unit, FSharpAsync<Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>>>>
    {
      /// <summary>
      /// Which folder case to read from, in the same form FolderListComputation takes.
      /// </summary>
      public ctsFromFolders ctsFromFolderFilteredWithPattern;

      /// <summary>
      /// File panel window given at construction along with the folder value.
      /// </summary>
      public wnd_file_panel FilePanel;

      [DebuggerNonUserCode]
      internal FilePanelTupleComputation(ctsFromFolders ctsFromFolderFilteredWithPattern, wnd_file_panel fp)
      {
        this.ctsFromFolderFilteredWithPattern = ctsFromFolderFilteredWithPattern;
        this.FilePanel = fp;
      }
    }

    /// <summary>
    /// Like BindComputation, but the first step yields only unit, so binder is called with unit
    /// once that step has finished.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitComputation : FSharpFunc<AsyncActivation<Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>>>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>>>> binder;

      [DebuggerNonUserCode]
      internal BindUnitComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>>>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      /// <summary>
      /// The tuple comes only from binder's async; computation adds nothing to the result beyond
      /// being run first.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>>> ctxt)
      {
        return AsyncPrimitives.Bind(ctxt, computation, binder);
      }
    }
}
