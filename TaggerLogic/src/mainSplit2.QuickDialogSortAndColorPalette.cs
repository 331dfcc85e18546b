/*
 * Builds, as chains of F# function objects, two asynchronous workflows and a search step. The sort
 * chain starts in DelayedSortAsync, which binds Tabbles_decl.bg() to ReadShowTagsAsync. That step
 * reads the subordinate-tags flag under Tabbles_decl.critSec and binds it into
 * LoadTabblesForSortAsync, which queries the tabbles visible to the user in the order the sort
 * setting picks; ApplyTabblesAsync then stores the result in the shared
 * Misc.gQuickDialogTabblesForFlatView field. The palette chain starts in DelayColorPaletteFetch,
 * which delays FetchColorPaletteAsync so that bg() and then ColorPaletteFetch run only when the
 * workflow starts. Each Bind class joins one computation to the binder that receives its result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Net.Http;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Transactions;
using System.Web;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

using TaggerLibCSharp;
using Nullable = System.Nullable;
using Task = System.Threading.Tasks.Task;
using ColorList = Microsoft.FSharp.Collections.FSharpList<Db.getColorsInPaletteOfUserSortedResult>;

public static partial class mainSplit2
{
    internal sealed partial class SearchUnitAsync<a, b, c> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captures the three search callbacks, the items control, the optional file panel and the
        /// user data. Invoke passes all six unchanged and by position to SearchDictionaryClosure,
        /// so their order here must match that constructor.
        /// </summary>
        internal SearchUnitAsync(
            FSharpFunc<FSharpOption<a>, FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<FSharpOption<b>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> activateSearchDesktop,
            FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<c>, FSharpFunc<Misc.reset_file_filter, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<Unit>>>>>>>>> activateSearchFp,
            FSharpFunc<bool, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> createComboSearchFp,
            ItemsControl cm,
            FSharpOption<wnd_file_panel> mfp,
            Tabbles_decl.userData uid)
        {
            this.activateSearchDesktop = activateSearchDesktop;
            this.activateSearchFp = activateSearchFp;
            this.createComboSearchFp = createComboSearchFp;
            MenuContainer = cm;
            FilePanelOption = mfp;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Reads the history dictionary through critSec with HistoryCloneProvider.Instance as
            // the getter. The read is only described here; it becomes the first step of the bind
            // built below.
            var history = Tabbles_decl.critSec<Dictionary<Tabbles_decl.formula_key, Misc.historyData>>(HistoryCloneProvider.Instance);
            var search = new SearchDictionaryClosure<a, b, c>(activateSearchDesktop, activateSearchFp, createComboSearchFp, MenuContainer, FilePanelOption, uid);
            // The search closure receives the dictionary only after the history read finishes, and
            // nothing runs until the returned async is started.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindDictionary(history, search));
        }
    }

    internal sealed class ShowTagsOfSubordinateUsersGetter : FSharpFunc<Unit, bool>
    {
        /// <summary>
        /// The getter holds no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly ShowTagsOfSubordinateUsersGetter Instance = new ShowTagsOfSubordinateUsersGetter();

        internal ShowTagsOfSubordinateUsersGetter()
        {
        }

        public override bool Invoke(Unit unitVar0)
        {
            // Returns the global's current value each time it is called. ReadShowTagsAsync calls
            // it through critSec when the workflow runs, not when the chain is built.
            return Misc.gShowTagsOfSubordinateUsers;
        }
    }

    internal sealed class SetQuickDialogTabbles : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// The tabble list to publish. It is set once in the constructor and read when Invoke runs.
        /// </summary>
        public FSharpList<Tabbles_decl.logicalTabbleWithInitData> data;

        internal SetQuickDialogTabbles(FSharpList<Tabbles_decl.logicalTabbleWithInitData> data)
        {
            this.data = data;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // Wraps the list in Some, so readers of the global can tell a stored list, even an
            // empty one, from no list at all.
            Misc.gQuickDialogTabblesForFlatView = FSharpOption<FSharpList<Tabbles_decl.logicalTabbleWithInitData>>.Some(data);
            // F# represents unit as null, so null is the unit result here.
            return null;
        }
    }

    internal sealed class ReturnUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly ReturnUnitActivation Instance = new ReturnUnitActivation();

        internal ReturnUnitActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Completes the activation successfully with unit, ending a chain without doing any
            // further work.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    internal sealed class UnitAsyncStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitAsyncStart Instance = new UnitAsyncStart();

        internal UnitAsyncStart()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Produces an async that only returns unit. It is the final binder after the tabble
            // list has been stored.
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitActivation.Instance);
        }
    }

    internal sealed class BindUnitAsync4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitAsync4(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs computation on the same activation context ctxt, then passes its unit result to
            // binder and continues with the async the binder returns.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class ApplyTabblesAsync : FSharpFunc<FSharpList<FSharpOption<Tabbles_decl.logicalTabbleWithInitData>>, FSharpAsync<Unit>>
    {
        internal static readonly ApplyTabblesAsync Instance = new ApplyTabblesAsync();

        internal ApplyTabblesAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<FSharpOption<Tabbles_decl.logicalTabbleWithInitData>> data)
        {
            // selsom turns the list of optional tabbles into the plain list that
            // SetQuickDialogTabbles stores.
            var tabbles = Tabbles_decl.selsom<Tabbles_decl.logicalTabbleWithInitData>(data);
            // The write to the shared global happens inside critSec, and only when the returned
            // async runs.
            var store = Tabbles_decl.critSec<Unit>(new SetQuickDialogTabbles(tabbles));
            // Storing comes first, and the chain then finishes with unit through UnitAsyncStart.
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync4(store, UnitAsyncStart.Instance));
        }
    }

    internal sealed class BindTabbleListAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<FSharpOption<Tabbles_decl.logicalTabbleWithInitData>>> computation;
        public FSharpFunc<FSharpList<FSharpOption<Tabbles_decl.logicalTabbleWithInitData>>, FSharpAsync<Unit>> binder;

        internal BindTabbleListAsync(
            FSharpAsync<FSharpList<FSharpOption<Tabbles_decl.logicalTabbleWithInitData>>> computation,
            FSharpFunc<FSharpList<FSharpOption<Tabbles_decl.logicalTabbleWithInitData>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Passes the query's list of optional tabbles to the binder, which is
            // ApplyTabblesAsync when this is built by LoadTabblesForSortAsync.
            return AsyncPrimitives.Bind<Unit, FSharpList<FSharpOption<Tabbles_decl.logicalTabbleWithInitData>>>(ctxt, computation, binder);
        }
    }

    internal sealed class LoadTabblesForSortAsync : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        /// <summary>
        /// A union value whose Tag selects the database sort order.
        /// </summary>
        public Tabbles_decl.compact_sort SortSetting;
        public Tabbles_decl.userData uid;

        internal LoadTabblesForSortAsync(Tabbles_decl.compact_sort sm, Tabbles_decl.userData uid)
        {
            SortSetting = sm;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(bool showTagsOfSubord)
        {
            // Tag 0, the union's first case, orders by last opened. Any other tag, for example 1,
            // falls through to last added.
            var orderByType = SortSetting.Tag == 0
                ? dbFunctionsWithTransactions.sortMode.SmLastOpened
                : dbFunctionsWithTransactions.sortMode.SmLastAddedToCt;

            // The last argument (toplevel) is always false. Whether the tags of subordinate users
            // are included follows the flag read at run time, not a value fixed when this object
            // was built.
            var data = dbFunctionsWithTransactions
                .getLogicalTabblesVisibleToUserExceptWorkspaceWithInitData<int>(
                    showTagsOfSubord,
                    uid.udUid,
                    orderByType,
                    false);

            // The query result is handed to the shared ApplyTabblesAsync instance, which publishes
            // it.
            return AsyncPrimitives.MakeAsync<Unit>(new BindTabbleListAsync(data, ApplyTabblesAsync.Instance));
        }
    }

    internal sealed class BindShowTagsAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        internal BindShowTagsAsync(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // The boolean read from the global becomes the argument of
            // LoadTabblesForSortAsync.Invoke.
            return AsyncPrimitives.Bind<Unit, bool>(ctxt, computation, binder);
        }
    }

    internal sealed class ReadShowTagsAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.compact_sort SortSetting;
        public Tabbles_decl.userData uid;

        internal ReadShowTagsAsync(Tabbles_decl.compact_sort sm, Tabbles_decl.userData uid)
        {
            SortSetting = sm;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Reading the flag under critSec places this read in the same guarded form as the
            // later write of the tabble list.
            var showTags = Tabbles_decl.critSec<bool>(ShowTagsOfSubordinateUsersGetter.Instance);
            // The sort setting and user data are passed on unchanged, so the query uses the values
            // captured when DelayedSortAsync was built.
            var load = new LoadTabblesForSortAsync(SortSetting, uid);
            return AsyncPrimitives.MakeAsync<Unit>(new BindShowTagsAsync(showTags, load));
        }
    }

    internal sealed class BindDelayAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindDelayAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class DelayedSortAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.compact_sort SortSetting;
        public Tabbles_decl.userData uid;

        internal DelayedSortAsync(Tabbles_decl.compact_sort sm, Tabbles_decl.userData uid)
        {
            SortSetting = sm;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // bg() runs first. Only after it completes are the flag read and the query made, so
            // both follow it.
            var background = Tabbles_decl.bg();
            var read = new ReadShowTagsAsync(SortSetting, uid);
            return AsyncPrimitives.MakeAsync<Unit>(new BindDelayAsync(background, read));
        }
    }

    internal sealed class ReturnColorListActivation : FSharpFunc<AsyncActivation<ColorList>, AsyncReturn>
    {
        /// <summary>
        /// The finished color list that Invoke reports as the result.
        /// </summary>
        public ColorList value;

        internal ReturnColorListActivation(ColorList value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<ColorList> ctxt)
        {
            // Completes the activation successfully with the stored list, without doing any
            // further work.
            return AsyncActivation<ColorList>.Success(ctxt, value);
        }
    }

    internal sealed partial class ColorPaletteFetch : FSharpFunc<Unit, FSharpAsync<ColorList>>
    {
        public Tabbles_decl.userData uid;
        /// <summary>
        /// The database context supplied through DelayColorPaletteFetch, held together with uid for
        /// the fetch step.
        /// </summary>
        public Db.tabblesEntities Entities;

        internal ColorPaletteFetch(Tabbles_decl.userData uid, Db.tabblesEntities entities)
        {
            this.uid = uid;
            Entities = entities;
        }
    }

    internal sealed class BindColorListAsync : FSharpFunc<AsyncActivation<ColorList>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<ColorList>> binder;

        internal BindColorListAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<ColorList>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<ColorList> ctxt)
        {
            // Runs the unit computation, then continues with the color-list async that binder
            // returns. The overall result type is the list, not unit.
            return AsyncPrimitives.Bind<ColorList, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class FetchColorPaletteAsync : FSharpFunc<Unit, FSharpAsync<ColorList>>
    {
        public Tabbles_decl.userData uid;
        public Db.tabblesEntities Entities;

        internal FetchColorPaletteAsync(Tabbles_decl.userData uid, Db.tabblesEntities entities)
        {
            this.uid = uid;
            Entities = entities;
        }

        public override FSharpAsync<ColorList> Invoke(Unit unitVar)
        {
            // As in the sort chain, bg() is the first step, and the palette fetch is bound after
            // it.
            var background = Tabbles_decl.bg();
            // The user data and entities are passed on unchanged, so the fetch sees the context
            // given to DelayColorPaletteFetch.
            var fetch = new ColorPaletteFetch(uid, Entities);
            return AsyncPrimitives.MakeAsync<ColorList>(new BindColorListAsync(background, fetch));
        }
    }

    internal sealed class DelayColorPaletteFetch : FSharpFunc<Db.tabblesEntities, FSharpAsync<ColorList>>
    {
        public Tabbles_decl.userData uid;

        internal DelayColorPaletteFetch(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<ColorList> Invoke(Db.tabblesEntities dd)
        {
            // Delay defers calling FetchColorPaletteAsync.Invoke until the returned async starts.
            // Invoking this with a context therefore runs neither bg() nor the fetch by itself.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ColorList>(new FetchColorPaletteAsync(uid, dd));
        }
    }

    internal sealed partial class ColorPaletteClosure : FSharpFunc<Unit, FSharpAsync<ColorList>>
    {
        /// <summary>
        /// The user data is the only captured value. The object maps unit to an async producing the
        /// color list.
        /// </summary>
        public Tabbles_decl.userData uid;

        internal ColorPaletteClosure(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }
    }
}
