/*
 * These classes are hand-written F# closures that build async workflows. The workflows tag a list
 * of items, load a large icon and a display description for one item, and run a quick-tag action
 * on one item. Each ...Success class completes an AsyncActivation with a value it stored at
 * construction, and each Bind... class chains a stored computation into a stored binder through
 * AsyncPrimitives.Bind. The classes whose Invoke takes Unit are thunks that pick and build the
 * right async when called. Closures that capture nothing are shared through static readonly
 * instance fields.
 */
using System;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using ctInDbFormat = Tabbles_decl.ctInDbFormat;
using fileInDbFormat = Tabbles_decl.fileInDbFormat;
using phTag = Tabbles_decl.phTag;
using userData = Tabbles_decl.userData;
using logicalUrl = Tabbles_decl.logicalUrl;
using logicalGeneric = Tabbles_decl.logicalGeneric;
using tagResult = dbFunctionsWithTransactions.tagResult;

public static partial class mainSplit4
{
    internal sealed partial class CtPredicate : FSharpFunc<ctInDbFormat, bool>
    {
        /// <summary>
        /// Acts as a filter that keeps everything except directories. CtGen, CtUrl and any other
        /// non-CtFile case give true, and a CtFile gives true only when fiIsDir is false. For
        /// example, a CtUrl gives true and a CtFile with fiIsDir = true gives false.
        /// </summary>
        public override bool Invoke(ctInDbFormat ct)
        {
            var current = ct;
            // The CtGen test is already covered by the second test, so only CtFile values fall
            // through to the cast below.
            if (current is ctInDbFormat.CtGen || !(current is ctInDbFormat.CtFile))
                return true;
            
            var fileCt = (ctInDbFormat.CtFile)ct;
            fileInDbFormat file = fileCt.Item;
            return !file.fiIsDir;
        }
        /// <summary>
        /// A single shared instance is enough because the predicate holds no state.
        /// </summary>
        internal static readonly CtPredicate NotDirectoryFilterInstance = new CtPredicate();
    }
    
    /// <summary>
    /// Lifts a tagResult that is already known into an async step that hands it straight to the
    /// activation's success continuation, without doing any work.
    /// </summary>
    [Serializable]
    internal sealed class TagResultSuccess : FSharpFunc<AsyncActivation<tagResult>, AsyncReturn>
    {
        public tagResult value;
        internal TagResultSuccess(tagResult value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<tagResult> ctxt)
        {
            return AsyncActivation<tagResult>.Success(ctxt, value);
        }
    }
    
    [Serializable]
    internal sealed class TagCtsAsync : FSharpFunc<Unit, FSharpAsync<tagResult>>
    {
        /// <summary>
        /// The tags passed unchanged to the tagging call.
        /// </summary>
        public FSharpList<phTag> akStrL;
        /// <summary>
        /// The items to tag. An empty list short-circuits in Invoke.
        /// </summary>
        public FSharpList<ctInDbFormat> ctsFileSingoli;
        internal TagCtsAsync(FSharpList<phTag> akStrL, FSharpList<ctInDbFormat> ctsFileSingoli)
        {
            this.akStrL = akStrL;
            this.ctsFileSingoli = ctsFileSingoli;
        }
        public override FSharpAsync<tagResult> Invoke(Unit unitVar)
        {
            // An F# list has a null tail only when it is empty, so this branch catches an empty
            // item list. It returns a Tagged result with two empty lists and never calls the
            // database function.
            if (ctsFileSingoli.TailOrNull == null)
            {
                tagResult emptyResult = tagResult.NewTagged(FSharpList<ctInDbFormat>.Empty, FSharpList<phTag>.Empty);
                return AsyncPrimitives.MakeAsync(new TagResultSuccess(emptyResult));
            }
            // For a non-empty list, the whole job goes to the transactional tagging function. The
            // first argument is a fixed string label passed as is.
            return dbFunctionsWithTransactions.tagCtsInDbAndQueueForAddingMetadata("tagCtsMaybeRecursiveAndCreateRulesAndPopup", ctsFileSingoli, akStrL);
        }
    }
    
    /// <summary>
    /// Completes an async with a ready image option. Used with the Some value built by
    /// WrapImageOption.
    /// </summary>
    [Serializable]
    internal sealed class ImageOptionSuccess : FSharpFunc<AsyncActivation<FSharpOption<System.Windows.Media.ImageSource>>, AsyncReturn>
    {
        public FSharpOption<System.Windows.Media.ImageSource> value;
        internal ImageOptionSuccess(FSharpOption<System.Windows.Media.ImageSource> value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<System.Windows.Media.ImageSource>> ctxt)
        {
            return AsyncActivation<FSharpOption<System.Windows.Media.ImageSource>>.Success(ctxt, value);
        }
    }
    
    /// <summary>
    /// The binder that follows the icon load. It takes the (image, flag) pair, drops the flag and
    /// returns the image wrapped in Some as a completed async.
    /// </summary>
    [Serializable]
    internal sealed class WrapImageOption : FSharpFunc<Tuple<System.Windows.Media.ImageSource, bool>, FSharpAsync<FSharpOption<System.Windows.Media.ImageSource>>>
    {
        internal WrapImageOption() { }
        public override FSharpAsync<FSharpOption<System.Windows.Media.ImageSource>> Invoke(Tuple<System.Windows.Media.ImageSource, bool> iconResult)
        {
            var image = iconResult.Item1;
            var imageOption = FSharpOption<System.Windows.Media.ImageSource>.Some(image);
            return AsyncPrimitives.MakeAsync(new ImageOptionSuccess(imageOption));
        }
        /// <summary>
        /// Shared instance, since the binder captures nothing.
        /// </summary>
        internal static readonly WrapImageOption WrapImageOptionInstance = new WrapImageOption();
    }
    
    /// <summary>
    /// Runs computation and then feeds its result to binder, so an async of (image, flag) becomes
    /// an async of an image option.
    /// </summary>
    [Serializable]
    internal sealed class BindImageOption : FSharpFunc<AsyncActivation<FSharpOption<System.Windows.Media.ImageSource>>, AsyncReturn>
    {
        public FSharpAsync<Tuple<System.Windows.Media.ImageSource, bool>> computation;
        public FSharpFunc<Tuple<System.Windows.Media.ImageSource, bool>, FSharpAsync<FSharpOption<System.Windows.Media.ImageSource>>> binder;
        internal BindImageOption(FSharpAsync<Tuple<System.Windows.Media.ImageSource, bool>> computation, FSharpFunc<Tuple<System.Windows.Media.ImageSource, bool>, FSharpAsync<FSharpOption<System.Windows.Media.ImageSource>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<System.Windows.Media.ImageSource>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    
    
    /// <summary>
    /// Same shape as ImageOptionSuccess. LoadFileIconAsync uses it with a null option, which is how
    /// F# represents None.
    /// </summary>
    [Serializable]
    internal sealed class NullImageOptionSuccess : FSharpFunc<AsyncActivation<FSharpOption<System.Windows.Media.ImageSource>>, AsyncReturn>
    {
        public FSharpOption<System.Windows.Media.ImageSource> value;
        internal NullImageOptionSuccess(FSharpOption<System.Windows.Media.ImageSource> value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<System.Windows.Media.ImageSource>> ctxt)
        {
            return AsyncActivation<FSharpOption<System.Windows.Media.ImageSource>>.Success(ctxt, value);
        }
    }
    
    /// <summary>
    /// Builds the async that yields a large icon for one item. Only file items get an icon, and
    /// URLs and generic items yield None.
    /// </summary>
    [Serializable]
    internal sealed class LoadFileIconAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<System.Windows.Media.ImageSource>>>
    {
        public ctInDbFormat singoloCt;
        internal LoadFileIconAsync(ctInDbFormat singoloCt)
        {
            this.singoloCt = singoloCt;
        }
        public override FSharpAsync<FSharpOption<System.Windows.Media.ImageSource>> Invoke(Unit unitVar)
        {
            var current = singoloCt;
            // Only CtFile passes both tests, so the cast below matches the case that actually
            // reached it.
            if (!(current is ctInDbFormat.CtUrl) && !(current is ctInDbFormat.CtGen))
            {
                var fileCt = (ctInDbFormat.CtFile)singoloCt;
                var file = fileCt.Item;
                // The icon computation is only composed here. BindImageOption runs it when the
                // resulting async is started, and WrapImageOption turns its pair result into Some
                // image.
                var iconComputation = MiscBeforeDb.iconOfFileAux(file, MiscBeforeDb.iconSize.Large, false, false);
                var wrapper = WrapImageOption.WrapImageOptionInstance;
                return AsyncPrimitives.MakeAsync(new BindImageOption(iconComputation, wrapper));
            }
            // A null FSharpOption is None, so URLs and generic items complete with no image.
            FSharpOption<System.Windows.Media.ImageSource> noImage = null;
            return AsyncPrimitives.MakeAsync(new NullImageOptionSuccess(noImage));
        }
    }
    
    /// <summary>
    /// Completes an async with a fixed string. ItemDescriptionAsync uses it for the full path when
    /// the path has no file-name part.
    /// </summary>
    [Serializable]
    internal sealed class StringSuccess : FSharpFunc<AsyncActivation<string>, AsyncReturn>
    {
        public string value;
        internal StringSuccess(string value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
        {
            return AsyncActivation<string>.Success(ctxt, value);
        }
    }
    
    /// <summary>
    /// Completes an async with the file name taken from a file item's path.
    /// </summary>
    [Serializable]
    internal sealed class FileNameSuccess : FSharpFunc<AsyncActivation<string>, AsyncReturn>
    {
        public string fileName;
        internal FileNameSuccess(string fileName)
        {
            this.fileName = fileName;
        }
        public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
        {
            return AsyncActivation<string>.Success(ctxt, fileName);
        }
    }
    
    
    /// <summary>
    /// Completes an async with a URL item's description.
    /// </summary>
    [Serializable]
    internal sealed class UrlDescriptionSuccess : FSharpFunc<AsyncActivation<string>, AsyncReturn>
    {
        public string value;
        internal UrlDescriptionSuccess(string value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
        {
            return AsyncActivation<string>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Completes an async with a generic item's description.
    /// </summary>
    [Serializable]
    internal sealed class GenericDescriptionSuccess : FSharpFunc<AsyncActivation<string>, AsyncReturn>
    {
        public string value;
        internal GenericDescriptionSuccess(string value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
        {
            return AsyncActivation<string>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Builds the async that yields a display text for one item. A URL gives luDesc, a generic item
    /// gives lgDesc, and a file gives the last segment of fiPath.
    /// </summary>
    [Serializable]
    internal sealed class ItemDescriptionAsync : FSharpFunc<Unit, FSharpAsync<string>>
    {
        public ctInDbFormat singoloCt;
        internal ItemDescriptionAsync(ctInDbFormat singoloCt)
        {
            this.singoloCt = singoloCt;
        }
        public override FSharpAsync<string> Invoke(Unit unitVar)
        {
            var current = singoloCt;
            if (current is ctInDbFormat.CtUrl)
            {
                ctInDbFormat.CtUrl urlCt = (ctInDbFormat.CtUrl)singoloCt;
                logicalUrl url = urlCt.Item;
                var urlDesc = url.luDesc;
                return AsyncPrimitives.MakeAsync(new UrlDescriptionSuccess(urlDesc));
            }
            if (current is ctInDbFormat.CtGen)
            {
                ctInDbFormat.CtGen genCt = (ctInDbFormat.CtGen)singoloCt;
                logicalGeneric generic = genCt.Item;
                var genDesc = generic.lgDesc;
                return AsyncPrimitives.MakeAsync(new GenericDescriptionSuccess(genDesc));
            }
            // Reached only when the item is neither CtUrl nor CtGen, so it is taken to be CtFile.
            var fileCt = (ctInDbFormat.CtFile)singoloCt;
            var file = fileCt.Item;
            var name = Path.GetFileName(file.fiPath);
            // Path.GetFileName returns an empty string when the path ends in a directory
            // separator. For example, "C:\docs\a.txt" gives "a.txt", but "C:\docs\" gives "", so
            // the full path is shown instead of an empty label.
            if (string.Equals(name, ""))
            {
                var fullPath = file.fiPath;
                return AsyncPrimitives.MakeAsync(new StringSuccess(fullPath));
            }
            return AsyncPrimitives.MakeAsync(new FileNameSuccess(name));
        }
    }
    
    /// <summary>
    /// A thunk that ignores its argument and returns the shared no-op async from Misc.noActionA.
    /// </summary>
    [Serializable]
    internal sealed class NoActionAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal NoActionAsync() { }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return Misc.noActionA();
        }
        internal static readonly NoActionAsync NoActionAsyncInstance = new NoActionAsync();
    }
    
    /// <summary>
    /// Behaves the same as NoActionAsync and also returns Misc.noActionA.
    /// </summary>
    [Serializable]
    internal sealed class NoActionUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal NoActionUnitAsync() { }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return Misc.noActionA();
        }
        internal static readonly NoActionUnitAsync NoActionUnitAsyncInstance = new NoActionUnitAsync();
    }
    
    /// <summary>
    /// Completes a Unit async. Null is the runtime value of F#'s unit.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal UnitSuccess() { }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
        internal static readonly UnitSuccess UnitSuccessInstance = new UnitSuccess();
    }
    /// <summary>
    /// A binder that ignores its unit input and returns an async that completes at once. It ends
    /// the chain built in LocateCtAction.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal ReturnUnitAsync() { }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync(UnitSuccess.UnitSuccessInstance);
        }
        internal static readonly ReturnUnitAsync ReturnUnitAsyncInstance = new ReturnUnitAsync();
    }
    
    /// <summary>
    /// Runs a Unit computation and then passes its result to binder, giving one combined Unit
    /// async.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        internal BindUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    
    /// <summary>
    /// Thunk for the quick-tag action on a single item, carrying the user data that the call needs.
    /// </summary>
    [Serializable]
    internal sealed class LocateCtAction : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;
        public ctInDbFormat singoloCt;
        internal LocateCtAction(userData uid, ctInDbFormat singoloCt)
        {
            this.uid = uid;
            this.singoloCt = singoloCt;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // uiQuickTagOrUntagCts takes a list, so the single item is wrapped in a one-element
            // list.
            var singleCtList = FSharpList<ctInDbFormat>.Cons(singoloCt, FSharpList<ctInDbFormat>.Empty);
            // The caller kind is fixed to WcqPopupMessage. The boolean flag is passed as false.
            var quickTag = mainRec.uiQuickTagOrUntagCts(singleCtList, Misc.whoCalledQuickCategorize.WcqPopupMessage, false, uid);
            var continuation = ReturnUnitAsync.ReturnUnitAsyncInstance;
            // Binding to ReturnUnitAsync means the resulting async finishes only after the
            // quick-tag async has finished, and then yields unit.
            return AsyncPrimitives.MakeAsync(new BindUnitAsync(quickTag, continuation));
        }
    }

    /// <summary>
    /// Behaves the same as UnitSuccess: it completes a Unit async with null.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessNull : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal UnitSuccessNull() { }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
        internal static readonly UnitSuccessNull UnitSuccessNullInstance = new UnitSuccessNull();
    }
    /// <summary>
    /// Returns an async that completes at once with unit, through the shared UnitSuccessNull
    /// instance.
    /// </summary>
    [Serializable]
    internal sealed class EmptyUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal EmptyUnitAsync() { }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync(UnitSuccessNull.UnitSuccessNullInstance);
        }
        internal static readonly EmptyUnitAsync EmptyUnitAsyncInstance = new EmptyUnitAsync();
    }
    /// <summary>
    /// Behaves the same as BindUnitAsync: it runs computation and then continues with binder.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        internal BindUnitAsyncStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    [Serializable]
    internal sealed partial class LocateFileContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The user data and file record this continuation captures at construction.
        /// </summary>
        public userData uid;
        public fileInDbFormat fi;
        internal LocateFileContinuation(userData uid, fileInDbFormat fi)
        {
            this.uid = uid;
            this.fi = fi;
        }
    }
}
