/*
 * Builds the menu caption for showing shadow files, and the copy-tags action, as F# closure
 * classes over FSharpFunc and the F# async primitives. SingleTagLabelBuilder picks the caption. A
 * list holding exactly one directory gets a root-directory check that chooses between a disk
 * caption and a folder caption, and failures in that check go through folderShadowFilesLabel;
 * every other list gets the folder caption. Several near-identical classes adapt curried F#
 * callbacks into WPF RoutedEventHandler delegates and attach them to, or detach them from, a
 * MenuItem's Click event. CopyTagsCriticalSection stores the selected list in the shared
 * Misc.gCtsOfWhichIHaveCopiedTags through critSec, and FileActionClickHandler2 starts the
 * file-action async on the clicking thread.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using TaggerLibCSharp;
using static mainSplit2;
using static Tabbles_decl;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class mainSplit3
{
    internal sealed partial class RoutedEventHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, System.Windows.RoutedEventHandler>
    {
        /// <summary>
        /// Wraps the curried F# callback in a RoutedEventHandlerAdapter and returns that adapter's
        /// Invoke as a WPF delegate, so an object -&gt; RoutedEventArgs -&gt; unit function can be
        /// subscribed to a routed event.
        /// </summary>
        public override System.Windows.RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new System.Windows.RoutedEventHandler(new mainSplit3.RoutedEventHandlerAdapter(callback).Invoke);
        }

        /// <summary>
        /// Stateless, so one shared instance serves every conversion.
        /// </summary>
        internal static readonly RoutedEventHandlerFactory2 Instance = new RoutedEventHandlerFactory2();
    }

    /// <summary>
    /// Add half of a subscription pair: Invoke attaches the given delegate to the captured menu
    /// item's Click event.
    /// </summary>
    internal sealed class MenuClickSubscriber2 : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
    {
        public System.Windows.Controls.MenuItem Menu;

        [DebuggerNonUserCode]
        internal MenuClickSubscriber2(System.Windows.Controls.MenuItem m)
        {
            this.Menu = m;
        }

        public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
        {
            Menu.Click += eventDelegate;
            // Null is how compiled F# represents the unit value, so this is the normal no-result
            // return, not a failure.
            return null;
        }
    }

    /// <summary>
    /// Handler body that marks a routed event as handled, so handlers on later elements of the
    /// route that do not ask for handled events are skipped; the sender is ignored.
    /// </summary>
    internal static class HandledEventMarker
    {
        internal static void Invoke(object s, System.Windows.RoutedEventArgs ea)
        {
            ea.Handled = true;
        }
    }

    /// <summary>
    /// Remove half matching MenuClickSubscriber2. Removal matches by delegate equality, so it needs
    /// the delegate that was added. A fresh delegate from a handler factory does not match, because
    /// each factory call wraps the callback in a new adapter object.
    /// </summary>
    internal sealed class MenuClickUnsubscriber : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
    {
        public System.Windows.Controls.MenuItem Menu;

        [DebuggerNonUserCode]
        internal MenuClickUnsubscriber(System.Windows.Controls.MenuItem m)
        {
            this.Menu = m;
        }

        public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
        {
            Menu.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Async that completes at once with the caption captured at construction and defers no work.
    /// The other string-valued async classes below work the same way and differ only in which
    /// branch creates them.
    /// </summary>
    internal sealed class FolderLabelAsync : FSharpFunc<AsyncActivation<string>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string value;

        [DebuggerNonUserCode]
        internal FolderLabelAsync(string value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
        {
            // Success hands the stored value to the activation's success continuation.
            return AsyncActivation<string>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Created only by SingleTagLabelBuilder, for a single file entry that is not a directory.
    /// </summary>
    internal sealed class FileLabelAsync : FSharpFunc<AsyncActivation<string>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string value;

        [DebuggerNonUserCode]
        internal FileLabelAsync(string value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
        {
            return AsyncActivation<string>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Created only by ShadowLabelSelector when the root check returns true.
    /// </summary>
    internal sealed class DiskLabelAsync : FSharpFunc<AsyncActivation<string>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string value;

        [DebuggerNonUserCode]
        internal DiskLabelAsync(string value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
        {
            return AsyncActivation<string>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Created by ShadowLabelSelector for a directory that is not a root.
    /// </summary>
    internal sealed class FolderLabelAltAsync : FSharpFunc<AsyncActivation<string>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string value;

        [DebuggerNonUserCode]
        internal FolderLabelAltAsync(string value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
        {
            return AsyncActivation<string>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Continuation of the root check: maps its bool to the disk caption or the folder caption.
    /// </summary>
    internal sealed class ShadowLabelSelector : FSharpFunc<bool, FSharpAsync<string>>
    {
        [DebuggerNonUserCode]
        internal ShadowLabelSelector()
        {
        }

        public override FSharpAsync<string> Invoke(bool isr)
        {
            string label;
            // isr is the result of Misc.isARootDirectory for the selected directory: true yields
            // the displayAllShadowFilesInThisDisk text and false yields
            // displayAllShadowFilesInThisFolder.
            if (isr)
            {
                label = sd(Resource1.displayAllShadowFilesInThisDisk);
                return AsyncPrimitives.MakeAsync<string>(new DiskLabelAsync(label));
            }

            label = sd(Resource1.displayAllShadowFilesInThisFolder);
            return AsyncPrimitives.MakeAsync<string>(new FolderLabelAltAsync(label));
        }

        internal static readonly ShadowLabelSelector Instance = new ShadowLabelSelector();
    }

    /// <summary>
    /// Sequences the bool root-check async into ShadowLabelSelector.
    /// </summary>
    internal sealed class BindShadowLabel : FSharpFunc<AsyncActivation<string>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<string>> binder;

        [DebuggerNonUserCode]
        internal BindShadowLabel(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<string>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
        {
            // Bind runs computation, passes its bool to binder, then continues with the string
            // async that binder returns.
            return AsyncPrimitives.Bind<string, bool>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Deferred body of the directory branch; because it is given to DefaultAsyncBuilder.Delay,
    /// Invoke runs only when the async is started.
    /// </summary>
    internal sealed class DelayedRootCheck : FSharpFunc<Unit, FSharpAsync<string>>
    {
        public fileInDbFormat FileEntry;

        [DebuggerNonUserCode]
        internal DelayedRootCheck(fileInDbFormat fi)
        {
            this.FileEntry = fi;
        }

        public override FSharpAsync<string> Invoke(Unit unitVar)
        {
            // Builds, but does not run, the root test on the entry's path; it runs when
            // BindShadowLabel executes.
            FSharpAsync<bool> isRoot = Misc.isARootDirectory(FileEntry.fiPath);
            FSharpFunc<bool, FSharpAsync<string>> binder = ShadowLabelSelector.Instance;
            return AsyncPrimitives.MakeAsync<string>(new BindShadowLabel(isRoot, binder));
        }
    }

    internal sealed partial class PendingStringAsync : FSharpFunc<AsyncActivation<string>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string value;

        [DebuggerNonUserCode]
        internal PendingStringAsync(string value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
        {
            return AsyncActivation<string>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Used only as the TryWith filter in TryWithFallback; it is stateless and handles every
    /// exception type.
    /// </summary>
    internal sealed class ExceptionFallback : FSharpFunc<Exception, FSharpOption<FSharpAsync<string>>>
    {
        [DebuggerNonUserCode]
        internal ExceptionFallback()
        {
        }

        public override FSharpOption<FSharpAsync<string>> Invoke(Exception x)
        {
            // Some means the exception is always handled here, and the async returned by folderShadowFilesLabel
            // supplies the label instead of rethrowing.
            return FSharpOption<FSharpAsync<string>>.Some(folderShadowFilesLabel(x));
        }

        internal static readonly ExceptionFallback Instance = new ExceptionFallback();
    }

    /// <summary>
    /// Wraps the root-check async so exceptions raised while it runs, including any from
    /// Misc.isARootDirectory, reach ExceptionFallback instead of the caller.
    /// </summary>
    internal sealed class TryWithFallback : FSharpFunc<AsyncActivation<string>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<string> computation;

        [DebuggerNonUserCode]
        internal TryWithFallback(FSharpAsync<string> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
        {
            return AsyncPrimitives.TryWith<string>(ctxt, computation, ExceptionFallback.Instance);
        }
    }

    /// <summary>
    /// Completes immediately with the folder caption when the list is empty or holds two or more
    /// entries.
    /// </summary>
    internal sealed class DefaultFolderLabelAsync : FSharpFunc<AsyncActivation<string>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string value;

        [DebuggerNonUserCode]
        internal DefaultFolderLabelAsync(string value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
        {
            return AsyncActivation<string>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Chooses the shadow-files caption from the selected entries held in TagSources.
    /// </summary>
    internal sealed class SingleTagLabelBuilder : FSharpFunc<Unit, FSharpAsync<string>>
    {
        public FSharpList<ctInDbFormat> TagSources;

        [DebuggerNonUserCode]
        internal SingleTagLabelBuilder(FSharpList<ctInDbFormat> cts)
        {
            this.TagSources = cts;
        }

        /// <summary>
        /// Only a one-entry list holding a directory gets the root check, and every other list ends
        /// with the folder caption. For example, a single directory at a drive root can produce the
        /// disk caption, while a list of two files, or an empty list, falls through to the default
        /// at the end.
        /// </summary>
        public override FSharpAsync<string> Invoke(Unit unitVar)
        {
            FSharpList<ctInDbFormat> list;
            ctInDbFormat head;
            ctInDbFormat headCase;
            string label;
            // An F# list node with a null tail is the empty list, so this passes for one or more
            // entries.
            if (!(TagSources.TailOrNull == null))
            {
                list = TagSources;
                // The second node's tail is null only when the list has exactly one element.
                if (list.TailOrNull.TailOrNull == null)
                {
                    head = list.HeadOrDefault;
                    headCase = head;
                    // A generic entry, or any case other than CtFile, gets the folder caption;
                    // only file entries go on to the directory test.
                    if (headCase is ctInDbFormat.CtGen || !(headCase is ctInDbFormat.CtFile))
                    {
                        label = sd(Resource1.displayAllShadowFilesInThisFolder);
                        return AsyncPrimitives.MakeAsync<string>(new FolderLabelAsync(label));
                    }

                    ctInDbFormat.CtFile fileCase = (ctInDbFormat.CtFile)head;
                    fileInDbFormat file = fileCase.Item;
                    // A plain file also gets the folder caption, just through FileLabelAsync.
                    if (!file.fiIsDir)
                    {
                        label = sd(Resource1.displayAllShadowFilesInThisFolder);
                        return AsyncPrimitives.MakeAsync<string>(new FileLabelAsync(label));
                    }

                    // Delay keeps the root check from starting until the returned async is
                    // started.
                    FSharpAsync<string> rootCheck = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<string>(new DelayedRootCheck(file));
                    // If the root check throws, the exception goes to folderShadowFilesLabel instead of failing the
                    // whole menu build.
                    return AsyncPrimitives.MakeAsync<string>(new TryWithFallback(rootCheck));
                }
            }

            // Reached for an empty list or a list of two or more entries.
            label = sd(Resource1.displayAllShadowFilesInThisFolder);
            return AsyncPrimitives.MakeAsync<string>(new DefaultFolderLabelAsync(label));
        }
    }

    /// <summary>
    /// Holds a curried callback and exposes it with the two-argument RoutedEventHandler signature.
    /// </summary>
    internal sealed class RoutedCallbackInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call, rather than applying the sender first
            // and then the event args to the intermediate function.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Each call builds a new RoutedCallbackInvoker, and so a new delegate that is not equal to any
    /// earlier one.
    /// </summary>
    internal sealed class CallbackHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, System.Windows.RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal CallbackHandlerFactory()
        {
        }

        public override System.Windows.RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new System.Windows.RoutedEventHandler(new mainSplit3.RoutedCallbackInvoker(callback).Invoke);
        }

        internal static readonly CallbackHandlerFactory Instance = new CallbackHandlerFactory();
    }

    /// <summary>
    /// Click handler for a file action; it carries the userData that mainRec.file_action_clicked
    /// needs.
    /// </summary>
    internal sealed class FileActionClickHandler2
    {
        public userData uid;

        public FileActionClickHandler2(userData uid)
        {
            this.uid = uid;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            FSharpAsync<Unit> action = mainRec.file_action_clicked(uid, s, ea);
            // StartImmediate begins the wrapped async on the current thread, which for a Click
            // handler is the thread raising the event. Work before the first asynchronous wait
            // therefore runs synchronously, and the null argument passes no cancellation token.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(action), null);
        }
    }

    /// <summary>
    /// Attaches a delegate to Click the same way MenuClickSubscriber2 does.
    /// </summary>
    internal sealed class MenuClickAdder2 : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
    {
        public System.Windows.Controls.MenuItem Menu;

        [DebuggerNonUserCode]
        internal MenuClickAdder2(System.Windows.Controls.MenuItem m)
        {
            this.Menu = m;
        }

        public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
        {
            Menu.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detach counterpart of MenuClickAdder2, with the same delegate-equality rule as
    /// MenuClickUnsubscriber.
    /// </summary>
    internal sealed class MenuClickRemover2 : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
    {
        public System.Windows.Controls.MenuItem Menu;

        [DebuggerNonUserCode]
        internal MenuClickRemover2(System.Windows.Controls.MenuItem m)
        {
            this.Menu = m;
        }

        public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
        {
            Menu.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Behaves the same as RoutedCallbackInvoker; paired with RoutedCallbackHandlerFactory.
    /// </summary>
    internal sealed class RoutedCallbackInvokerB
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedCallbackInvokerB(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Stateless factory that builds a fresh RoutedCallbackInvokerB, and so a distinct delegate,
    /// for each callback.
    /// </summary>
    internal sealed class RoutedCallbackHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, System.Windows.RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal RoutedCallbackHandlerFactory()
        {
        }

        public override System.Windows.RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new System.Windows.RoutedEventHandler(new mainSplit3.RoutedCallbackInvokerB(callback).Invoke);
        }

        internal static readonly RoutedCallbackHandlerFactory Instance = new RoutedCallbackHandlerFactory();
    }

    /// <summary>
    /// Side effect that CopyTagsCriticalSection hands to critSec: records the selected entries in
    /// shared state.
    /// </summary>
    internal sealed class CopiedTagsStore : FSharpFunc<Unit, Unit>
    {
        public FSharpList<ctInDbFormat> TagSources;

        [DebuggerNonUserCode]
        internal CopiedTagsStore(FSharpList<ctInDbFormat> cts)
        {
            this.TagSources = cts;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // Overwrites rather than appends: the latest list replaces any stored earlier, and an
            // empty list is stored as is.
            Misc.gCtsOfWhichIHaveCopiedTags = TagSources;
            return null;
        }
    }

    internal sealed partial class TagSourcesHolder
    {
        /// <summary>
        /// Holds the caller's list by reference; F# lists are immutable, so every reader sees the
        /// same entries.
        /// </summary>
        public FSharpList<ctInDbFormat> TagSources;

        public TagSourcesHolder(FSharpList<ctInDbFormat> cts)
        {
            this.TagSources = cts;
        }
    }

    /// <summary>
    /// Async that completes at once with unit (null); shared as a singleton because it holds no
    /// state.
    /// </summary>
    internal sealed class UnitCompletion : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal UnitCompletion()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly UnitCompletion Instance = new UnitCompletion();
    }

    /// <summary>
    /// Binder used after the critSec store: it ignores its unit input and returns the
    /// immediate-completion async.
    /// </summary>
    internal sealed class UnitAsyncFactory3 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitAsyncFactory3()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(UnitCompletion.Instance);
        }

        internal static readonly UnitAsyncFactory3 Instance = new UnitAsyncFactory3();
    }

    /// <summary>
    /// Runs computation, passes its unit result to binder, then continues with the async that
    /// binder returns.
    /// </summary>
    internal sealed class BindUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Copy-tags action: builds an async that stores TagSources through critSec and then completes.
    /// </summary>
    internal sealed class CopyTagsCriticalSection : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<ctInDbFormat> TagSources;

        [DebuggerNonUserCode]
        internal CopyTagsCriticalSection(FSharpList<ctInDbFormat> cts)
        {
            this.TagSources = cts;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The store closure is handed to critSec unstarted rather than run here.
            FSharpAsync<Unit> store = critSec<Unit>(new CopiedTagsStore(TagSources));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitAsyncFactory3.Instance;
            // Binding to UnitAsyncFactory3 only adds a completion step after the store; the
            // overall result is still unit.
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync(store, binder));
        }
    }
}
