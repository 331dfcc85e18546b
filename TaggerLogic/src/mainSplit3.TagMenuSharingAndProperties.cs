    /*
     * Builds the Sharing and Properties entries of a tabble context menu, along with the F#
     * closure objects behind them. A builder adds two MenuItems to a supplied ItemsControl. Each
     * item is enabled only when ists_non_neg holds exactly one entry whose tabble passes further
     * checks. Each Click event is hooked to a handler object that captures the same selection and
     * callbacks. Clicking Properties starts, on the UI thread, an async computation that shows the
     * tabble properties dialog and then completes with unit; exceptions go through a
     * crash-reporting wrapper. The remaining small classes adapt curried F# functions to WPF
     * delegates and chain unit-valued async computations.
     */
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Web;
    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Core.CompilerServices;
    using Microsoft.FSharp.Linq;
    using Microsoft.FSharp.Quotations;
    using Microsoft.FSharp.Reflection;
    
    
    public static partial class mainSplit3 {
        /// <summary>
        /// F# function value that detaches a given RoutedEventHandler from the Click event of the
        /// menu item captured at construction.
        /// </summary>
        [Serializable()]
        internal sealed class ClickHandlerRemover : FSharpFunc<System.Windows.RoutedEventHandler, Unit> {
            
            public System.Windows.Controls.MenuItem TargetMenuItem;
            
            [DebuggerNonUserCode()]
            internal ClickHandlerRemover(System.Windows.Controls.MenuItem mi) {
                this.TargetMenuItem = mi;
            }
            public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate) {
                // Delegate equality decides which subscription is removed, so the caller must pass
                // the same delegate, or one with the same target and method, that was added
                // earlier.
                this.TargetMenuItem.Click -= eventDelegate;
                // null is the runtime representation of F# unit.
                return null;
            }
        }

        /// <summary>
        /// Holds a curried F# callback so that its Invoke method can serve as the target of a
        /// RoutedEventHandler, which needs an ordinary two-parameter method.
        /// </summary>
        [Serializable()]
        [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
        [CompilerGenerated()]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CallbackEventHandler {
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback;
            
            public CallbackEventHandler(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback) {
                this.callback = callback;
            }
            internal void Invoke(object delegateArg0, System.Windows.RoutedEventArgs delegateArg1) {
                // InvokeFast applies both arguments in one step when the callback is an optimized
                // two-argument closure; otherwise it applies the sender first and then the event
                // args to the returned function.
                FSharpFunc<object, System.Windows.RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
            }
        }

        /// <summary>
        /// Stateless converter from a curried sender -&gt; args -&gt; unit F# function to a WPF
        /// RoutedEventHandler; because it captures nothing, a single shared Instance is used.
        /// </summary>
        [Serializable()]
        internal sealed class RoutedHandlerFactory3 : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>>, System.Windows.RoutedEventHandler> {
            
            [DebuggerNonUserCode()]
            internal RoutedHandlerFactory3() {
            }
            public override System.Windows.RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback) {
                // Each call wraps the callback in a new CallbackEventHandler, so two conversions
                // of the same callback give delegates with different targets, and those delegates
                // do not compare equal when removing a handler.
                return new System.Windows.RoutedEventHandler(new CallbackEventHandler(callback).Invoke);
            }
            internal static readonly RoutedHandlerFactory3 Instance = new RoutedHandlerFactory3();
        }

        /// <summary>
        /// Stateless three-argument closure handed to showTabblePropertiesDialog. It passes its
        /// arguments unchanged to mainRec.onAksModifiedInDbUpdateDesktopAndFps and returns that
        /// async without starting it.
        /// </summary>
        [Serializable()]
        internal sealed class AksModifiedDispatcher : OptimizedClosures.FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>, Tabbles_decl.userData, FSharpAsync<Unit>> {
            
            [DebuggerNonUserCode()]
            internal AksModifiedDispatcher() {
            }
            public override FSharpAsync<Unit> Invoke(Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni primaRicalcolaTuttiITabbleELeLoroRelazioni, FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>> aksActions, Tabbles_decl.userData uid) {
                return mainRec.onAksModifiedInDbUpdateDesktopAndFps(primaRicalcolaTuttiITabbleELeLoroRelazioni, aksActions, uid);
            }
            internal static readonly AksModifiedDispatcher Instance = new AksModifiedDispatcher();
        }

        /// <summary>
        /// Async body that completes the activation at once with unit, doing no work and no
        /// waiting.
        /// </summary>
        [Serializable()]
        internal sealed class SuccessAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            
            [DebuggerNonUserCode()]
            internal SuccessAsync() {
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }
            internal static readonly SuccessAsync Instance = new SuccessAsync();
        }

        /// <summary>
        /// Continuation that ignores its unit input and yields an async that completes immediately;
        /// it acts as a plain return () after the dialog computation.
        /// </summary>
        [Serializable()]
        internal sealed class UnitAsyncFactory2 : FSharpFunc<Unit, FSharpAsync<Unit>> {
            
            [DebuggerNonUserCode()]
            internal UnitAsyncFactory2() {
            }
            public override FSharpAsync<Unit> Invoke(Unit _arg41) {
                return AsyncPrimitives.MakeAsync<Unit>(SuccessAsync.Instance);
            }
            internal static readonly UnitAsyncFactory2 Instance = new UnitAsyncFactory2();
        }

        /// <summary>
        /// Async body that runs computation and, once it succeeds, hands its unit result to binder
        /// and continues with the async binder returns; if computation fails or is cancelled,
        /// binder is never called.
        /// </summary>
        [Serializable()]
        internal sealed class BindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
            
            [DebuggerNonUserCode()]
            internal BindAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
            }
        }

        /// <summary>
        /// Deferred body for the properties dialog. Delay invokes it with unit when the click
        /// handler's async starts; it then builds the dialog computation and sequences it before an
        /// immediate unit return.
        /// </summary>
        [Serializable()]
        internal sealed class TabblePropertiesAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>> {
            
            /// <summary>
            /// akas and ists_non_neg both go into theseTabbles; ists_non_neg is also the list the
            /// menu enablement checks inspect.
            /// </summary>
            public FSharpList<Misc.AkaEntry> akas;
            
            /// <summary>
            /// Optional file panel; None is allowed and is passed through to the dialog as is.
            /// </summary>
            public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanel;
            
            /// <summary>
            /// cleanupCode and close_dialog_if_open are handed to the dialog unchanged; this class
            /// never invokes them itself.
            /// </summary>
            public FSharpFunc<Unit, Unit> cleanupCode;
            
            public FSharpFunc<Unit, Unit> close_dialog_if_open;
            
            public FSharpList<Misc.AkaEntry> ists_non_neg;
            
            [DebuggerNonUserCode()]
            internal TabblePropertiesAsync2(FSharpList<Misc.AkaEntry> akas, FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp2, FSharpFunc<Unit, Unit> cleanupCode, FSharpFunc<Unit, Unit> close_dialog_if_open, FSharpList<Misc.AkaEntry> ists_non_neg) {
                this.akas = akas;
                this.FilePanel = mfp2;
                this.cleanupCode = cleanupCode;
                this.close_dialog_if_open = close_dialog_if_open;
                this.ists_non_neg = ists_non_neg;
            }
            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                // The selection is passed as TalTheseTabbles, built from akas and ists_non_neg
                // with the flag false. The dialog also receives the close callback, the optional
                // panel, the shared AksModifiedDispatcher and cleanupCode.
                FSharpAsync<Unit> computation1 = mainSplit2.showTabblePropertiesDialog<TaggerLibCSharp.wnd_file_panel, Tabbles_decl.phTabble>(Misc.tabblesToAlter.NewTalTheseTabbles(new Misc.theseTabbles(this.akas, this.ists_non_neg, false)), this.close_dialog_if_open, this.FilePanel, AksModifiedDispatcher.Instance, this.cleanupCode);
                FSharpFunc<Unit, FSharpAsync<Unit>> part2 = UnitAsyncFactory2.Instance;
                // Binding to UnitAsyncFactory2 makes the overall result unit once the dialog
                // computation finishes; an exception from the dialog computation propagates
                // instead.
                return AsyncPrimitives.MakeAsync<Unit>(new BindAsync(computation1, part2));
            }
        }

        /// <summary>
        /// Click target for the Properties menu item. It captures the same selection and callbacks
        /// as the menu builder, so each click starts a fresh dialog computation.
        /// </summary>
        [Serializable()]
        [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
        [CompilerGenerated()]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class PropertiesClickHandler {
            
            public FSharpList<Misc.AkaEntry> akas;
            
            public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanel;
            
            public FSharpFunc<Unit, Unit> cleanupCode;
            
            public FSharpFunc<Unit, Unit> close_dialog_if_open;
            
            public FSharpList<Misc.AkaEntry> ists_non_neg;
            
            public PropertiesClickHandler(FSharpList<Misc.AkaEntry> akas, FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp2, FSharpFunc<Unit, Unit> cleanupCode, FSharpFunc<Unit, Unit> close_dialog_if_open, FSharpList<Misc.AkaEntry> ists_non_neg) {
                this.akas = akas;
                this.FilePanel = mfp2;
                this.cleanupCode = cleanupCode;
                this.close_dialog_if_open = close_dialog_if_open;
                this.ists_non_neg = ists_non_neg;
            }
            internal void Invoke(object s, System.Windows.RoutedEventArgs ea) {
                // StartImmediate runs the computation on the clicking thread, the WPF UI thread,
                // until its first asynchronous wait; null selects the default cancellation token.
                // Delay postpones building the dialog until start, and the whole computation is
                // wrapped in Misc.catchAsyncExcAndShowCrashExceptCanceled.
                FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new TabblePropertiesAsync2(this.akas, this.FilePanel, this.cleanupCode, this.close_dialog_if_open, this.ists_non_neg))), null);
            }
        }

        /// <summary>
        /// Adds the Sharing item and then the Properties item to MenuContainer. The work happens
        /// synchronously inside Invoke, so both items already exist when Invoke returns, before the
        /// returned async is ever run.
        /// </summary>
        [Serializable()]
        internal sealed class SharingMenuBuilder : FSharpFunc<Unit, FSharpAsync<Unit>> {
            
            public Tabbles_decl.userData uid;

            public System.Windows.Controls.ItemsControl MenuContainer;

            public FSharpList<Misc.AkaEntry> akas;
            
            public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanel;
            
            public FSharpFunc<Unit, Unit> cleanupCode;
            
            public FSharpFunc<Unit, Unit> close_dialog_if_open;
            
            public FSharpList<Misc.AkaEntry> ists_non_neg;
            
            [DebuggerNonUserCode()]
            internal SharingMenuBuilder(Tabbles_decl.userData uid, System.Windows.Controls.ItemsControl cm, FSharpList<Misc.AkaEntry> akas, FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp2, FSharpFunc<Unit, Unit> cleanupCode, FSharpFunc<Unit, Unit> close_dialog_if_open, FSharpList<Misc.AkaEntry> ists_non_neg) {
                this.uid = uid;
                this.MenuContainer = cm;
                this.akas = akas;
                this.FilePanel = mfp2;
                this.cleanupCode = cleanupCode;
                this.close_dialog_if_open = close_dialog_if_open;
                this.ists_non_neg = ists_non_neg;
            }
            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                System.Windows.Controls.MenuItem mi = new System.Windows.Controls.MenuItem();
                {
                    // Only Width is set, so under the Image's default uniform stretch the icon's
                    // height follows the bitmap's proportions.
                    var img = new System.Windows.Controls.Image();
                    img.Width = 16.0;
                    img.Source = Globals.gBitmapPeople32;
                    mi.Icon = img;
                    // The exactly-one test reads the F# list cells directly: an empty list has a
                    // null TailOrNull, and a one-item list's tail is the empty list, whose
                    // TailOrNull is null. For example, [w] with w equal to udWorkspaceTabble gives
                    // the shareAllTabbles2 text, while [w; x] or [] gives sharing.
                    mi.Header = Tabbles_decl.sd((((this.ists_non_neg.TailOrNull != null) && this.ists_non_neg.TailOrNull.TailOrNull == null) ? this.ists_non_neg.HeadOrDefault.Tabble.Equals(this.uid.udWorkspaceTabble, LanguagePrimitives.GenericEqualityComparer) : false) ? TaggerLibCSharp.Resource1.shareAllTabbles2 : TaggerLibCSharp.Resource1.sharing);
                    // Enabled only for a single entry whose tabble is the PhysicalSetCase case
                    // with an inner union tag of 0, and is neither the computer nor the favorites
                    // tabble. Comparisons use F# generic structural equality, and HeadOrDefault is
                    // read only after the length check passes.
                    mi.IsEnabled = (((this.ists_non_neg.TailOrNull != null) && this.ists_non_neg.TailOrNull.TailOrNull == null) ? ((this.ists_non_neg.HeadOrDefault.Tabble is Tabbles_decl.phTabble.PhysicalSetCase pts && pts.Item.Tag == 0) ? ((!this.ists_non_neg.HeadOrDefault.Tabble.Equals(this.uid.udComputerTabble, LanguagePrimitives.GenericEqualityComparer)) && (!this.ists_non_neg.HeadOrDefault.Tabble.Equals(this.uid.udFavoritesTabble, LanguagePrimitives.GenericEqualityComparer))) : false) : false);
                    // A new handler object is created on every menu build, capturing uid and the
                    // selection as they are at this moment.
                    mi.AddHandler(System.Windows.Controls.MenuItem.ClickEvent, new System.Windows.RoutedEventHandler(new TabblePropertiesClickHandler(this.uid, this.akas, this.FilePanel, this.cleanupCode, this.close_dialog_if_open, this.ists_non_neg).Invoke));
                    this.MenuContainer.Items.Add(mi);
                }
                System.Windows.Controls.MenuItem mi2 = new System.Windows.Controls.MenuItem();
                {
                    mi2.Header = Tabbles_decl.sd(TaggerLibCSharp.Resource1.properties);
                    // Properties needs a single entry that is not the computer, favorites or
                    // workspace tabble. Unlike Sharing, it places no restriction on the tabble's
                    // union case.
                    mi2.IsEnabled = (((this.ists_non_neg.TailOrNull != null) && this.ists_non_neg.TailOrNull.TailOrNull == null) ? ((!this.ists_non_neg.HeadOrDefault.Tabble.Equals(this.uid.udComputerTabble, LanguagePrimitives.GenericEqualityComparer)) && (!this.ists_non_neg.HeadOrDefault.Tabble.Equals(this.uid.udFavoritesTabble, LanguagePrimitives.GenericEqualityComparer)) && (!this.ists_non_neg.HeadOrDefault.Tabble.Equals(this.uid.udWorkspaceTabble, LanguagePrimitives.GenericEqualityComparer))) : false);
                    // Adding via AddHandler with MenuItem.ClickEvent attaches the same routed
                    // Click event that the CLR Click wrapper uses.
                    mi2.AddHandler(System.Windows.Controls.MenuItem.ClickEvent, new System.Windows.RoutedEventHandler(new PropertiesClickHandler(this.akas, this.FilePanel, this.cleanupCode, this.close_dialog_if_open, this.ists_non_neg).Invoke));
                    this.MenuContainer.Items.Add(mi2);
                }
                // Zero is an async that completes with unit without doing anything.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Continuation that ignores its unit argument and returns the stored computation
        /// unchanged, letting a second async follow a first.
        /// </summary>
        [Serializable()]
        internal sealed class ReturnComputation2 : FSharpFunc<Unit, FSharpAsync<Unit>> {
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation2;
            
            [DebuggerNonUserCode()]
            internal ReturnComputation2(FSharpAsync<Unit> computation2) {
                this.computation2 = computation2;
            }
            public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
                return this.computation2;
            }
        }

        /// <summary>
        /// Runs computation1 and then the async obtained from part2. With ReturnComputation2 as
        /// part2, this runs the first computation and then the second; an exception in computation1
        /// means part2 is never called.
        /// </summary>
        [Serializable()]
        internal sealed class SequenceAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation1;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
            
            [DebuggerNonUserCode()]
            internal SequenceAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
                this.computation1 = computation1;
                this.part2 = part2;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
            }
        }

        [Serializable()]
        internal sealed partial class FolderMenuBuilder : FSharpFunc<Unit, FSharpAsync<Unit>> {
            
            /// <summary>
            /// Fields mirror SharingMenuBuilder's: the user data holding the special tabbles, the
            /// container to fill, the selection lists and the two callbacks.
            /// </summary>
            public Tabbles_decl.userData uid;
            
            /// <summary>
            /// Receives the constructor's cm argument.
            /// </summary>
            public System.Windows.Controls.ItemsControl ItemsHost;

            public FSharpList<Misc.AkaEntry> akas;
            
            public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanel;
            
            public FSharpFunc<Unit, Unit> cleanupCode;
            
            public FSharpFunc<Unit, Unit> close_dialog_if_open;
            
            public FSharpList<Misc.AkaEntry> ists_non_neg;
            
            [DebuggerNonUserCode()]
            internal FolderMenuBuilder(Tabbles_decl.userData uid, System.Windows.Controls.ItemsControl cm, FSharpList<Misc.AkaEntry> akas, FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp2, FSharpFunc<Unit, Unit> cleanupCode, FSharpFunc<Unit, Unit> close_dialog_if_open, FSharpList<Misc.AkaEntry> ists_non_neg) {
                // Stores each argument exactly as given, with mfp2 becoming FilePanel and cm
                // becoming ItemsHost; nothing is checked or copied.
                this.uid = uid;
                this.ItemsHost = cm;

                this.akas = akas;
                this.FilePanel = mfp2;
                this.cleanupCode = cleanupCode;
                this.close_dialog_if_open = close_dialog_if_open;
                this.ists_non_neg = ists_non_neg;
            }
        }
    }
