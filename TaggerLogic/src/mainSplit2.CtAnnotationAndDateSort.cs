/*
 * Builds, by hand, the F# async closures that annotate a stored content item with a size and a
 * display name, and that sort dated content items and return just the items. AnnotateContentStep
 * picks a branch by the content's case: URL and generic items bind on Tabbles_decl.disp() and then
 * yield the item with size 0 and their description, while folders and plain files go to other
 * steps. The sorting path is AnnotatedListStep, which binds on Tabbles_decl.bg() and then lets
 * MapAnnotationsToContentStep sort the (item, optional date, name) tuples with a curried comparer
 * and keep only the first element of each. Each step object keeps what it needs in public fields
 * set by its constructor, and the stateless steps are shared through static Instance fields.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using SizedContent = System.Tuple<Tabbles_decl.ctInDbFormat, long, string>;
using DatedContent = System.Tuple<Tabbles_decl.ctInDbFormat, Microsoft.FSharp.Core.FSharpOption<System.DateTime>, string>;

public static partial class mainSplit2
{
    /// <summary>
    /// Async body that completes at once with a fixed tuple; it is the last step of the URL branch.
    /// </summary>
    [Serializable]
    internal sealed class ConstantAsyncStep : FSharpFunc<AsyncActivation<SizedContent>, AsyncReturn>
    {
        public SizedContent value;

        internal ConstantAsyncStep(SizedContent value)
        {
            this.value = value;
        }

        /// <summary>
        /// Success hands value straight to the activation's continuation with no further waiting,
        /// so the async wrapping this body finishes as soon as it is started.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<SizedContent> ctxt)
        {
            return AsyncActivation<SizedContent>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Continuation for a URL item, run only after the dispatch computation has finished.
    /// </summary>
    [Serializable]
    internal sealed class UrlAnnotationStep : FSharpFunc<Unit, FSharpAsync<SizedContent>>
    {
        public Tabbles_decl.ctInDbFormat Content;
        public Tabbles_decl.logicalUrl Url;

        internal UrlAnnotationStep(Tabbles_decl.ctInDbFormat content, Tabbles_decl.logicalUrl url)
        {
            Content = content;
            Url = url;
        }

        /// <summary>
        /// Example: a URL whose luDesc is some text d gives the tuple (Content, 0, d); for URLs the
        /// size slot is always 0L here.
        /// </summary>
        public override FSharpAsync<SizedContent> Invoke(Unit unitVar)
        {
            string description = Url.luDesc;
            var result = new SizedContent(Content, 0L, description);
            return AsyncPrimitives.MakeAsync<SizedContent>(new ConstantAsyncStep(result));
        }
    }

    /// <summary>
    /// Sequences the URL branch: runs computation first and, when it yields Unit, calls binder for
    /// the rest of the work.
    /// </summary>
    [Serializable]
    internal sealed class BindStep : FSharpFunc<AsyncActivation<SizedContent>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<SizedContent>> binder;

        internal BindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<SizedContent>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<SizedContent> ctxt)
        {
            return AsyncPrimitives.Bind<SizedContent, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Completes at once with a fixed tuple, the same way ConstantAsyncStep does; it ends the
    /// generic-item branch.
    /// </summary>
    [Serializable]
    internal sealed class ConstantAsyncResultStep : FSharpFunc<AsyncActivation<SizedContent>, AsyncReturn>
    {
        public SizedContent value;

        internal ConstantAsyncResultStep(SizedContent value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<SizedContent> ctxt)
        {
            return AsyncActivation<SizedContent>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Continuation for a generic item, run once the dispatch computation has finished.
    /// </summary>
    [Serializable]
    internal sealed class GenericAnnotationStep : FSharpFunc<Unit, FSharpAsync<SizedContent>>
    {
        public Tabbles_decl.ctInDbFormat Content;
        public Tabbles_decl.logicalGeneric Generic;

        internal GenericAnnotationStep(Tabbles_decl.ctInDbFormat content, Tabbles_decl.logicalGeneric generic)
        {
            Content = content;
            Generic = generic;
        }

        /// <summary>
        /// Mirrors the URL case, except that the name comes from lgDesc; the size is again fixed at
        /// 0L.
        /// </summary>
        public override FSharpAsync<SizedContent> Invoke(Unit unitVar)
        {
            string description = Generic.lgDesc;
            var result = new SizedContent(Content, 0L, description);
            return AsyncPrimitives.MakeAsync<SizedContent>(new ConstantAsyncResultStep(result));
        }
    }

    /// <summary>
    /// Sequencing step for the generic branch, with the same run-then-continue order as BindStep.
    /// </summary>
    [Serializable]
    internal sealed class GenericBindStep : FSharpFunc<AsyncActivation<SizedContent>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<SizedContent>> binder;

        internal GenericBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<SizedContent>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<SizedContent> ctxt)
        {
            return AsyncPrimitives.Bind<SizedContent, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry step that yields the (item, size, name) tuple for one content item; nothing is
    /// computed until the async it returns is run.
    /// </summary>
    [Serializable]
    internal sealed class AnnotateContentStep : FSharpFunc<Unit, FSharpAsync<SizedContent>>
    {
        public Tabbles_decl.ctInDbFormat Content;

        internal AnnotateContentStep(Tabbles_decl.ctInDbFormat content)
        {
            Content = content;
        }

        /// <summary>
        /// Cases are tested in the order URL, generic, then file; anything that is neither URL nor
        /// generic is cast to CtFile, so any other case throws InvalidCastException here.
        /// </summary>
        public override FSharpAsync<SizedContent> Invoke(Unit unitVar)
        {
            if (Content is Tabbles_decl.ctInDbFormat.CtUrl urlContent)
            {
                Tabbles_decl.logicalUrl url = urlContent.Item;
                // Each branch first binds on Tabbles_decl.disp() and only then builds its
                // tuple, so the tuple is produced after that computation completes.
                FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
                var next = new UrlAnnotationStep(Content, url);
                return AsyncPrimitives.MakeAsync<SizedContent>(new BindStep(dispatch, next));
            }

            if (Content is Tabbles_decl.ctInDbFormat.CtGen genericContent)
            {
                Tabbles_decl.logicalGeneric generic = genericContent.Item;
                FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
                var next = new GenericAnnotationStep(Content, generic);
                return AsyncPrimitives.MakeAsync<SizedContent>(new GenericBindStep(dispatch, next));
            }

            Tabbles_decl.fileInDbFormat file = ((Tabbles_decl.ctInDbFormat.CtFile)Content).Item;
            // Folders go through the dispatch bind like URLs do, but their tuple is built by
            // UrlEntryFactory from the file record.
            if (file.fiIsDir)
            {
                FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
                var next = new UrlEntryFactory(Content, file);
                return AsyncPrimitives.MakeAsync<SizedContent>(new BindCtResult(dispatch, next));
            }

            // Plain files skip the dispatch bind; the long-valued computation is delayed so it
            // runs only when the async runs, and its result is passed on to LengthToCtFile.
            FSharpAsync<long> length = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<long>(new FileExistsLength(file));
            var toContent = new LengthToCtFile(Content, file);
            return AsyncPrimitives.MakeAsync<SizedContent>(new BindLengthToCtFile(length, toContent));
        }
    }

    /// <summary>
    /// Turns one content item into its dated tuple by passing the captured now and Provider to
    /// annotateCtWithModificationDateAndName; a single instance serves many items, so all of them
    /// are annotated against the same now value.
    /// </summary>
    [Serializable]
    internal sealed class ModificationDateAnnotator<TProvider> : FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpAsync<DatedContent>>
    {
        public TProvider Provider;
        public DateTime now;

        internal ModificationDateAnnotator(TProvider provider, DateTime now)
        {
            Provider = provider;
            this.now = now;
        }

        public override FSharpAsync<DatedContent> Invoke(Tabbles_decl.ctInDbFormat ct)
        {
            return annotateCtWithModificationDateAndName<DateTime, TProvider>(now, Provider, ct);
        }
    }

    /// <summary>
    /// Second half of the curried comparer: it holds the three parts of the left tuple and compares
    /// them with the tuple it is given.
    /// </summary>
    [Serializable]
    internal sealed class ModificationDateComparer : FSharpFunc<DatedContent, int>
    {
        public Tabbles_decl.ctInDbFormat Content;
        public FSharpOption<DateTime> Date;
        public string name1;

        internal ModificationDateComparer(Tabbles_decl.ctInDbFormat content, FSharpOption<DateTime> date, string name1)
        {
            Content = content;
            Date = date;
            this.name1 = name1;
        }

        /// <summary>
        /// The sign of the result comes from Misc.ct_comparison_modification_date with the captured
        /// tuple on the left, so a negative value puts the captured item before the other one in
        /// the sorted list.
        /// </summary>
        public override int Invoke(DatedContent tupledArg)
        {
            Tabbles_decl.ctInDbFormat otherContent = tupledArg.Item1;
            FSharpOption<DateTime> otherDate = tupledArg.Item2;
            string otherName = tupledArg.Item3;
            return Misc.ct_comparison_modification_date(Content, Date, name1, otherContent, otherDate, otherName);
        }
    }

    /// <summary>
    /// Curried comparison function in the form ListModule.SortWith takes; it holds no state, so the
    /// one shared Instance serves every sort.
    /// </summary>
    [Serializable]
    internal sealed class ComparerFactory : FSharpFunc<DatedContent, FSharpFunc<DatedContent, int>>
    {
        internal ComparerFactory()
        {
        }

        /// <summary>
        /// Comparing a with b runs Instance.Invoke(a).Invoke(b), which ends in
        /// ct_comparison_modification_date(a.Item1, a.Item2, a.Item3, b.Item1, b.Item2, b.Item3).
        /// </summary>
        public override FSharpFunc<DatedContent, int> Invoke(DatedContent tupledArg)
        {
            return new ModificationDateComparer(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
        }

        internal static readonly ComparerFactory Instance = new ComparerFactory();
    }

    /// <summary>
    /// Wraps the sort in a Unit function so that DriveLogger.warnIfTakesTooLong can be the one to
    /// call it.
    /// </summary>
    [Serializable]
    internal sealed class SortAnnotationsStep : FSharpFunc<Unit, FSharpList<DatedContent>>
    {
        public FSharpList<DatedContent> annotations;

        internal SortAnnotationsStep(FSharpList<DatedContent> annotations)
        {
            this.annotations = annotations;
        }

        /// <summary>
        /// SortWith returns a new list and leaves annotations unchanged; it is a stable sort, so
        /// tuples the comparer ranks as equal keep their input order, and an empty list gives an
        /// empty list.
        /// </summary>
        public override FSharpList<DatedContent> Invoke(Unit unitVar)
        {
            return ListModule.SortWith<DatedContent>(ComparerFactory.Instance, annotations);
        }
    }

    /// <summary>
    /// Projection that drops the date and the name and keeps only the content item.
    /// </summary>
    [Serializable]
    internal sealed class FirstItemSelector : FSharpFunc<DatedContent, Tabbles_decl.ctInDbFormat>
    {
        internal FirstItemSelector()
        {
        }

        public override Tabbles_decl.ctInDbFormat Invoke(DatedContent tupledArg)
        {
            return tupledArg.Item1;
        }

        internal static readonly FirstItemSelector Instance = new FirstItemSelector();
    }

    /// <summary>
    /// Last step of the sort path; it completes at once with the list it was built with.
    /// </summary>
    [Serializable]
    internal sealed class ContentListResultStep : FSharpFunc<AsyncActivation<FSharpList<Tabbles_decl.ctInDbFormat>>, AsyncReturn>
    {
        public FSharpList<Tabbles_decl.ctInDbFormat> value;

        internal ContentListResultStep(FSharpList<Tabbles_decl.ctInDbFormat> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<Tabbles_decl.ctInDbFormat>> ctxt)
        {
            return AsyncActivation<FSharpList<Tabbles_decl.ctInDbFormat>>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class MapAnnotationsToContentStep : FSharpFunc<Unit, FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>>>
    {
        public FSharpList<DatedContent> annotations;

        internal MapAnnotationsToContentStep(FSharpList<DatedContent> annotations)
        {
            this.annotations = annotations;
        }

        /// <summary>
        /// The sort runs synchronously on whatever thread runs this step, after the bg() bind, and
        /// the mapped list keeps the sorted order. Example: for [(x, d1, n1); (y, d2, n2)], where
        /// the comparer ranks y before x, the result is [y; x].
        /// </summary>
        public override FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> Invoke(Unit unitVar)
        {
            FSharpList<DatedContent> sorted = DriveLogger.warnIfTakesTooLong<FSharpList<DatedContent>>(new SortAnnotationsStep(annotations));
            FSharpList<Tabbles_decl.ctInDbFormat> contents = ListModule.Map<DatedContent, Tabbles_decl.ctInDbFormat>(FirstItemSelector.Instance, sorted);
            return AsyncPrimitives.MakeAsync<FSharpList<Tabbles_decl.ctInDbFormat>>(new ContentListResultStep(contents));
        }
    }

    /// <summary>
    /// Sequencing step for the sort path: runs computation, then calls binder with Unit to get the
    /// sorted items.
    /// </summary>
    [Serializable]
    internal sealed class ListBindStep : FSharpFunc<AsyncActivation<FSharpList<Tabbles_decl.ctInDbFormat>>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>>> binder;

        internal ListBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<Tabbles_decl.ctInDbFormat>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpList<Tabbles_decl.ctInDbFormat>, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Takes the dated tuples and returns an async of the bare items in sorted order; it holds no
    /// state and is shared through Instance.
    /// </summary>
    [Serializable]
    internal sealed class AnnotatedListStep : FSharpFunc<FSharpList<DatedContent>, FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>>>
    {
        internal AnnotatedListStep()
        {
        }

        public override FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> Invoke(FSharpList<DatedContent> annotations)
        {
            // The sort and mapping run after binding on Tabbles_decl.bg(), so they happen
            // after that computation rather than at the point where this step is invoked.
            FSharpAsync<Unit> background = Tabbles_decl.bg();
            var next = new MapAnnotationsToContentStep(annotations);
            return AsyncPrimitives.MakeAsync<FSharpList<Tabbles_decl.ctInDbFormat>>(new ListBindStep(background, next));
        }

        internal static readonly AnnotatedListStep Instance = new AnnotatedListStep();
    }

    [Serializable]
    internal sealed partial class ListBindState : FSharpFunc<AsyncActivation<FSharpList<Tabbles_decl.ctInDbFormat>>, AsyncReturn>
    {
        /// <summary>
        /// Async that yields the dated tuples; binder accepts that list and returns the async of
        /// sorted items, the same function type that AnnotatedListStep has.
        /// </summary>
        public FSharpAsync<FSharpList<DatedContent>> computation;
        public FSharpFunc<FSharpList<DatedContent>, FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>>> binder;

        internal ListBindState(FSharpAsync<FSharpList<DatedContent>> computation, FSharpFunc<FSharpList<DatedContent>, FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
    }
}
