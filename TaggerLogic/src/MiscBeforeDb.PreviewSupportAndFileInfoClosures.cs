/*
 * Builds the F# async computations that decide whether a path or tagged item can be previewed,
 * whether an item's target still exists, which string to open for an item, and that fill the
 * labels of a file-info popup. Each class is an FSharpFunc that keeps its inputs in public fields.
 * The ones taking Unit build an async when applied, and the ones taking an AsyncActivation are
 * bodies handed to AsyncPrimitives.MakeAsync that complete or bind the continuation. Preview
 * support runs PreviewSupportedAsync, then possibly ImageMagickPreviewCheck, BindPathCheck and
 * PathExistsCheck, all under TryWithFallback. Existence checks run ResolveCheckTarget into a
 * DriveLogger call bound to a flag-tuple binder.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.Net.Http;
using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using ImageMagick;
using TaggerLibCSharp;

public static partial class MiscBeforeDb
{
    /// <summary>
    /// Second stage of the ImageMagick preview path: it looks only at IsPreviewableExtension on the
    /// stored path, passing null as the second argument, and answers with the shared AlwaysTrue or
    /// AlwaysFalse async body.
    /// </summary>
    [Serializable]
    internal sealed class PathExistsCheck : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        /// <summary>
        /// Set once by the constructor and read on every Invoke; the same path is checked each time
        /// the closure is applied.
        /// </summary>
        public string path;

        [DebuggerNonUserCode]
        internal PathExistsCheck(string path)
        {
            this.path = path;
        }

        public override FSharpAsync<bool> Invoke(Unit _arg1)
        {
            // The extension test runs when Invoke runs, which under BindPathCheck is only after
            // the computation it is bound behind has finished, not when the closure is built.
            if (MiscBeforeDb.IsPreviewableExtension(path, null))
            {
                return AsyncPrimitives.MakeAsync<bool>(MiscBeforeDb.ConstantTrueAsync.AlwaysTrue);
            }
            return AsyncPrimitives.MakeAsync<bool>(MiscBeforeDb.ConstantFalseAsync.AlwaysFalse);
        }
    }

    /// <summary>
    /// Async body that runs computation, discards its Unit result, and passes control to binder;
    /// the bool the binder's async yields is what ctxt receives. An exception from either step goes
    /// to ctxt's exception path, where an enclosing TryWith can catch it.
    /// </summary>
    [Serializable]
    internal sealed class BindPathCheck : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<bool>> binder;

        [DebuggerNonUserCode]
        internal BindPathCheck(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<bool>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            // Type arguments are the result type first and the first computation's type second:
            // Unit goes in, bool comes out.
            return AsyncPrimitives.Bind<bool, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Builds a two-step chain for one path: the computation from Tabbles_decl.bg() runs first,
    /// then PathExistsCheck decides the answer.
    /// </summary>
    [Serializable]
    internal sealed class ImageMagickPreviewCheck : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public string path;

        [DebuggerNonUserCode]
        internal ImageMagickPreviewCheck(string path)
        {
            this.path = path;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            // Tabbles_decl.bg() is called on each Invoke, but the async it returns is started only
            // when the returned async runs, before the extension check.
            FSharpAsync<Unit> switchToBackground = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<bool>> check = new MiscBeforeDb.PathExistsCheck(path);
            return AsyncPrimitives.MakeAsync<bool>(new MiscBeforeDb.BindPathCheck(switchToBackground, check));
        }
    }

    /// <summary>
    /// Completes ctxt with false and never fails. It holds no state, so the single Instance is
    /// shared by every use.
    /// </summary>
    [Serializable]
    internal sealed class PreviewFailedResult : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal PreviewFailedResult()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, false);
        }

        internal static readonly MiscBeforeDb.PreviewFailedResult Instance = new MiscBeforeDb.PreviewFailedResult();
    }

    /// <summary>
    /// Exception filter for TryWithFallback. It returns Some for every exception, so no exception
    /// is passed on unhandled by this filter; each is replaced by whatever async PreviewCheckFailed
    /// builds from it.
    /// </summary>
    [Serializable]
    internal sealed class IgnoreErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<bool>>>
    {
        [DebuggerNonUserCode]
        internal IgnoreErrorHandler()
        {
        }

        public override FSharpOption<FSharpAsync<bool>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<bool>>.Some(MiscBeforeDb.PreviewCheckFailed(x));
        }

        internal static readonly MiscBeforeDb.IgnoreErrorHandler Instance = new MiscBeforeDb.IgnoreErrorHandler();
    }

    /// <summary>
    /// Guards computation so that any exception raised while it runs reaches IgnoreErrorHandler;
    /// the bool delivered to ctxt is either the computation's own result or the one from the error
    /// async.
    /// </summary>
    [Serializable]
    internal sealed class TryWithFallback : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [DebuggerNonUserCode]
        internal TryWithFallback(FSharpAsync<bool> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            // One shared handler instance serves every call, which is only sound because the
            // handler keeps no state.
            return AsyncPrimitives.TryWith<bool>(ctxt, computation, MiscBeforeDb.IgnoreErrorHandler.Instance);
        }
    }

    /// <summary>
    /// Completes immediately with the bool stored at construction; used when the answer is already
    /// known before the async starts.
    /// </summary>
    [Serializable]
    internal sealed class ReturnBoolAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool value;

        [DebuggerNonUserCode]
        internal ReturnBoolAsync(bool value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Entry point for asking whether a path supports preview. gUseImageMagickInViewer is read on
    /// each Invoke, so changing it affects later checks but not asyncs already built.
    /// </summary>
    [Serializable]
    internal sealed class PreviewSupportedAsync : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public string path;

        [DebuggerNonUserCode]
        internal PreviewSupportedAsync(string path)
        {
            this.path = path;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            if (MiscBeforeDb.gUseImageMagickInViewer)
            {
                // Delay postpones ImageMagickPreviewCheck.Invoke until the async is started.
                // Building the bg-then-check chain therefore happens inside TryWithFallback's
                // guard, so a failure there also ends up in IgnoreErrorHandler instead of escaping
                // this Invoke.
                FSharpAsync<bool> check = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new MiscBeforeDb.ImageMagickPreviewCheck(path));
                return AsyncPrimitives.MakeAsync<bool>(new MiscBeforeDb.TryWithFallback(check));
            }
            // Without ImageMagick the extension test runs right here, when the function is
            // applied, not when the async runs; the returned async only hands back the stored
            // answer and has no failing step.
            bool supported = MiscBeforeDb.IsPreviewableExtension(path, null);
            return AsyncPrimitives.MakeAsync<bool>(new MiscBeforeDb.ReturnBoolAsync(supported));
        }
    }

    /// <summary>
    /// Completes with the stored tuple; ResolveCheckTarget uses it for targets that are not files
    /// and need no disk check.
    /// </summary>
    [Serializable]
    internal sealed class ReturnTuple : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tuple<bool, bool> value;

        [DebuggerNonUserCode]
        internal ReturnTuple(Tuple<bool, bool> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
        {
            return AsyncActivation<Tuple<bool, bool>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Same behaviour as ReturnTuple; this type carries the result of the directory branch.
    /// </summary>
    [Serializable]
    internal sealed class ReturnTupleAsync : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tuple<bool, bool> value;

        [DebuggerNonUserCode]
        internal ReturnTupleAsync(Tuple<bool, bool> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
        {
            return AsyncActivation<Tuple<bool, bool>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Binder after the directory check. It pairs the flag with false, so a found directory gives
    /// (true, false) and a missing one gives (false, false).
    /// </summary>
    [Serializable]
    internal sealed class DirectoryFlagTuple : FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>>
    {
        [DebuggerNonUserCode]
        internal DirectoryFlagTuple()
        {
        }

        public override FSharpAsync<Tuple<bool, bool>> Invoke(bool diresi)
        {
            Tuple<bool, bool> result = new Tuple<bool, bool>(diresi, false);
            return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new MiscBeforeDb.ReturnTupleAsync(result));
        }

        internal static readonly MiscBeforeDb.DirectoryFlagTuple Instance = new MiscBeforeDb.DirectoryFlagTuple();
    }

    /// <summary>
    /// Runs the directory existence async, then feeds its bool to binder; the tuple the binder's
    /// async yields becomes the result for ctxt.
    /// </summary>
    [Serializable]
    internal sealed class BindDirectoryExists : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder;

        [DebuggerNonUserCode]
        internal BindDirectoryExists(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
        {
            return AsyncPrimitives.Bind<Tuple<bool, bool>, bool>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Same behaviour as ReturnTuple; this type carries the result of the file branch.
    /// </summary>
    [Serializable]
    internal sealed class ReturnTupleValue : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tuple<bool, bool> value;

        [DebuggerNonUserCode]
        internal ReturnTupleValue(Tuple<bool, bool> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
        {
            return AsyncActivation<Tuple<bool, bool>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// File counterpart of DirectoryFlagTuple: false becomes (false, false). Across every branch of
    /// ResolveCheckTarget the second element is false.
    /// </summary>
    [Serializable]
    internal sealed class FileFlagTuple : FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>>
    {
        [DebuggerNonUserCode]
        internal FileFlagTuple()
        {
        }

        public override FSharpAsync<Tuple<bool, bool>> Invoke(bool filesi)
        {
            Tuple<bool, bool> result = new Tuple<bool, bool>(filesi, false);
            return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new MiscBeforeDb.ReturnTupleValue(result));
        }

        internal static readonly MiscBeforeDb.FileFlagTuple Instance = new MiscBeforeDb.FileFlagTuple();
    }

    /// <summary>
    /// Same shape as BindDirectoryExists, but the computation it holds is the file existence check.
    /// </summary>
    [Serializable]
    internal sealed class BindFileExists2 : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder;

        [DebuggerNonUserCode]
        internal BindFileExists2(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
        {
            return AsyncPrimitives.Bind<Tuple<bool, bool>, bool>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Reports whether an item's target exists as a (bool, bool) pair. Only file and directory
    /// targets are actually checked on disk.
    /// </summary>
    [Serializable]
    internal sealed class ResolveCheckTarget : FSharpFunc<Unit, FSharpAsync<Tuple<bool, bool>>>
    {
        public Tabbles_decl.ctInDbFormat Target;

        [DebuggerNonUserCode]
        internal ResolveCheckTarget(Tabbles_decl.ctInDbFormat target)
        {
            this.Target = target;
        }

        public override FSharpAsync<Tuple<bool, bool>> Invoke(Unit unitVar)
        {
            Tabbles_decl.ctInDbFormat target = Target;
            // Any target that is not a CtFile, including null since an is test fails on null, is
            // reported as existing, (true, false), without touching the disk.
            if (target is Tabbles_decl.ctInDbFormat.CtGen || !(target is Tabbles_decl.ctInDbFormat.CtFile))
            {
                Tuple<bool, bool> exists = new Tuple<bool, bool>(true, false);
                return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new MiscBeforeDb.ReturnTuple(exists));
            }
            Tabbles_decl.fileInDbFormat file = ((Tabbles_decl.ctInDbFormat.CtFile)Target).Item;
            // fiIsDir picks the check: a directory entry is tested only with directoryExists and a
            // file entry only with fileExists.
            if (file.fiIsDir)
            {
                // The DriveLogger call is made now and returns an async; that async is started
                // only when the Bind body runs.
                FSharpAsync<bool> dirCheck = DriveLogger.directoryExists(file.fiPath);
                return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new MiscBeforeDb.BindDirectoryExists(dirCheck, MiscBeforeDb.DirectoryFlagTuple.Instance));
            }
            FSharpAsync<bool> fileCheck = DriveLogger.fileExists(file.fiPath);
            return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new MiscBeforeDb.BindFileExists2(fileCheck, MiscBeforeDb.FileFlagTuple.Instance));
        }
    }

    /// <summary>
    /// Completes with the directory string GetParentDirectory worked out for a file target.
    /// </summary>
    [Serializable]
    internal sealed class ReturnFilePathAsync : FSharpFunc<AsyncActivation<string>, AsyncReturn>
    {
        public string filePath;

        [DebuggerNonUserCode]
        internal ReturnFilePathAsync(string filePath)
        {
            this.filePath = filePath;
        }

        public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
        {
            return AsyncActivation<string>.Success(ctxt, filePath);
        }
    }

    /// <summary>
    /// Completes with a URL target's luUrl text.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUrlValueAsync : FSharpFunc<AsyncActivation<string>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string value;

        [DebuggerNonUserCode]
        internal ReturnUrlValueAsync(string value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
        {
            return AsyncActivation<string>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Completes with a generic target's lgCommandLine text.
    /// </summary>
    [Serializable]
    internal sealed class ReturnCommandValueAsync : FSharpFunc<AsyncActivation<string>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string value;

        [DebuggerNonUserCode]
        internal ReturnCommandValueAsync(string value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
        {
            return AsyncActivation<string>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Chooses the string associated with an item: the URL for a CtUrl, the command line for a
    /// CtGen, or the folder containing the path for a file.
    /// </summary>
    [Serializable]
    internal sealed class GetParentDirectory : FSharpFunc<Unit, FSharpAsync<string>>
    {
        public Tabbles_decl.ctInDbFormat Target;

        [DebuggerNonUserCode]
        internal GetParentDirectory(Tabbles_decl.ctInDbFormat target)
        {
            this.Target = target;
        }

        public override FSharpAsync<string> Invoke(Unit unitVar)
        {
            Tabbles_decl.ctInDbFormat target = Target;
            if (target is Tabbles_decl.ctInDbFormat.CtUrl)
            {
                Tabbles_decl.logicalUrl url = ((Tabbles_decl.ctInDbFormat.CtUrl)Target).Item;
                return AsyncPrimitives.MakeAsync<string>(new MiscBeforeDb.ReturnUrlValueAsync(url.luUrl));
            }
            if (target is Tabbles_decl.ctInDbFormat.CtGen)
            {
                Tabbles_decl.logicalGeneric generic = ((Tabbles_decl.ctInDbFormat.CtGen)Target).Item;
                return AsyncPrimitives.MakeAsync<string>(new MiscBeforeDb.ReturnCommandValueAsync(generic.lgCommandLine));
            }
            // Only CtUrl and CtGen are tested above, so every other target goes through this cast,
            // which expects a CtFile.
            Tabbles_decl.fileInDbFormat file = ((Tabbles_decl.ctInDbFormat.CtFile)Target).Item;
            FSharpOption<string> parent = Tabbles_decl.GetDirectoryNameSafe(file.fiPath);
            // When GetDirectoryNameSafe gives None, which is null as an F# option value, the file
            // branch yields an empty string rather than null.
            string directory = parent == null ? "" : parent.Value;
            return AsyncPrimitives.MakeAsync<string>(new MiscBeforeDb.ReturnFilePathAsync(directory));
        }
    }

    /// <summary>
    /// Completes ctxt with false; shared stateless Instance used by IsPreviewable for targets that
    /// cannot be previewed.
    /// </summary>
    [Serializable]
    internal sealed class ReturnFalseResult : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal ReturnFalseResult()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, false);
        }

        internal static readonly MiscBeforeDb.ReturnFalseResult Instance = new MiscBeforeDb.ReturnFalseResult();
    }

    /// <summary>
    /// Decides whether an item can be previewed; only file targets are ever passed on to the
    /// preview check.
    /// </summary>
    [Serializable]
    internal sealed class IsPreviewable : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public Tabbles_decl.ctInDbFormat Target;

        [DebuggerNonUserCode]
        internal IsPreviewable(Tabbles_decl.ctInDbFormat target)
        {
            this.Target = target;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            Tabbles_decl.ctInDbFormat target = Target;
            // Same target test as ResolveCheckTarget: non-file targets and null give false without
            // calling fileSupportedForPreview.
            if (target is Tabbles_decl.ctInDbFormat.CtGen || !(target is Tabbles_decl.ctInDbFormat.CtFile))
            {
                return AsyncPrimitives.MakeAsync<bool>(MiscBeforeDb.ReturnFalseResult.Instance);
            }
            Tabbles_decl.fileInDbFormat file = ((Tabbles_decl.ctInDbFormat.CtFile)Target).Item;
            // The async from fileSupportedForPreview is returned as is, so its result and any
            // exception reach the caller unchanged.
            return MiscBeforeDb.fileSupportedForPreview(file.fiPath);
        }
    }

    /// <summary>
    /// Writes size, modified date and machine name into the owner's file-info popup. The labels are
    /// WPF TextBlocks, so Invoke must run on the thread that owns them; setting Text from another
    /// thread throws InvalidOperationException.
    /// </summary>
    [Serializable]
    internal sealed class ApplyFileInfoPopup : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public i_file_item Owner;
        public Tabbles_decl.ctInDbFormat Target;
        public FSharpOption<string> size;
        public FSharpOption<string> date;

        [DebuggerNonUserCode]
        internal ApplyFileInfoPopup(i_file_item owner, Tabbles_decl.ctInDbFormat target, FSharpOption<string> size, FSharpOption<string> date)
        {
            this.Owner = owner;
            this.Target = target;
            this.size = size;
            this.date = date;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            TextBlock lblSize = Owner.ifi_popup_file_info.lblSize;
            // A None size shows the placeholder " — " instead of an empty label; the date label
            // below follows the same rule.
            lblSize.Text = size == null ? " — " : size.Value;

            TextBlock lblDateModified = Owner.ifi_popup_file_info.lblDateModified;
            lblDateModified.Text = date == null ? " — " : date.Value;

            TextBlock lblComputer = Owner.ifi_popup_file_info.lblComputer;
            Tabbles_decl.ctInDbFormat target = Target;
            string computer;
            // URL and generic targets have no machine name and show the placeholder; every other
            // target is cast to CtFile and shows fiMachineName.
            if (target is Tabbles_decl.ctInDbFormat.CtUrl)
            {
                computer = " — ";
            }
            else if (target is Tabbles_decl.ctInDbFormat.CtGen)
            {
                computer = " — ";
            }
            else
            {
                computer = ((Tabbles_decl.ctInDbFormat.CtFile)Target).Item.fiMachineName;
            }
            lblComputer.Text = computer;
            // All label writes happen synchronously during Invoke; Zero returns an async that
            // completes with no further work.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Hands back computation2 unchanged on every Invoke, so when passed to Delay it defers getting
    /// the computation until the async is started.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation3 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnComputation3(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }
}
