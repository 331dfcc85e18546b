/*
 * Builds the context-menu entries for a list of tabble entries (akas) as a chain of F# async steps
 * that append items to one shared ItemsControl. TabbleMenuItemStep runs first: it adds its own
 * entries and prepares a third item, then uses FirstThenSecondStep to bind a completed computation
 * to a delayed MenuBuildStep. MenuBuildStep adds that prepared item and the clipboard, delete and
 * rename entries, then chains into UnlinkMenuBuilder the same way. Every step receives the same
 * captured values through its constructor, and because each appends to MenuContainer.Items when it
 * runs, the bind order fixes the order of entries in the menu.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

using phTabble = Tabbles_decl.phTabble;

    public static partial class mainSplit3
    {
        /// <summary>
        /// Async step that adds the item handed in as MenuItemRoot, followed by cut, copy, paste,
        /// delete and rename entries, then continues into UnlinkMenuBuilder; it is run through
        /// DefaultAsyncBuilder.Delay, so nothing is added until the async is started.
        /// </summary>
        [Serializable]
        internal sealed class MenuBuildStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal MenuBuildStep(Tabbles_decl.userData uid, System.Windows.Controls.ItemsControl cm, FSharpList<Misc.AkaEntry> akas, Misc.tabble_menu_kind tkm, FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp2, FSharpFunc<Unit, Unit> cleanupCode, FSharpFunc<Unit, Unit> close_dialog_if_open, string count, FSharpList<Misc.AkaEntry> ists_non_neg, MenuItem mi)
            {
                this.uid = uid;
                this.MenuContainer = cm;
                this.akas = akas;
                this.MenuKind = tkm;
                this.FilePanel = mfp2;
                this.cleanupCode = cleanupCode;
                this.close_dialog_if_open = close_dialog_if_open;
                this.count = count;
                this.ists_non_neg = ists_non_neg;
                this.MenuItemRoot = mi;
            }

            public Tabbles_decl.userData uid;

            public System.Windows.Controls.ItemsControl MenuContainer;

            public FSharpList<Misc.AkaEntry> akas;

            public Misc.tabble_menu_kind MenuKind;

            public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanel;

            public FSharpFunc<Unit, Unit> cleanupCode;

            public FSharpFunc<Unit, Unit> close_dialog_if_open;

            /// <summary>
            /// Text put into the del4 placeholder. It is supplied by the caller, not derived from
            /// akas.Length here.
            /// </summary>
            public string count;

            public FSharpList<Misc.AkaEntry> ists_non_neg;

            /// <summary>
            /// Created and given its header by the caller; this step only sets its enabled state,
            /// wires its click and adds it to the container.
            /// </summary>
            public MenuItem MenuItemRoot;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Starts false so that without a file panel the root item stays disabled.
                var akaCanBeDeleted = false;
                if (FilePanel != FSharpOption<TaggerLibCSharp.wnd_file_panel>.None)
                {
                    FSharpOption<TaggerLibCSharp.wnd_file_panel> fSharpOption = FilePanel;

                    TaggerLibCSharp.wnd_file_panel wnd_File_Panel = fSharpOption.Value;
                    // ForAll needs every entry to pass akaCanBeDeleted_2_ against the panel; on an
                    // empty akas list ForAll returns true, so the item is enabled.
                    akaCanBeDeleted = SeqModule.ForAll(FSharpFunc<Misc.AkaEntry, bool>.FromConverter(akaa => mainSplit3.akaCanBeDeleted_2_(wnd_File_Panel, akaa)), akas);
                }
                MenuItemRoot.IsEnabled = akaCanBeDeleted;
                // Each handler object captures its own copy of the references it needs, so later
                // changes to this step's fields do not reach handlers already attached.
                MenuItemRoot.Click += new RoutedEventHandler(new RoutedEventHandler(new mainSplit3.MenuClickHandler(uid, akas, MenuKind, FilePanel, cleanupCode).Invoke));
                MenuContainer.Items.Add(MenuItemRoot);
                // Separates the root item from the clipboard group that follows.
                MenuContainer.Items.Add(new Separator());
                MenuItem menuItem = new MenuItem();

                menuItem.Header = Tabbles_decl.sd(TaggerLibCSharp.Resource1.cut);
                MenuContainer.Items.Add(menuItem);
                // Cut uses a TabbleMenuContext without setting Mode; copy below differs only by
                // setting Mode to ComCopy.
                menuItem.Click += new RoutedEventHandler(new RoutedEventHandler(new mainSplit3.TabbleMenuContext(akas, MenuKind, FilePanel, cleanupCode).Invoke));

                MenuItem menuItem2 = new MenuItem();

                menuItem2.Header = Tabbles_decl.sd(TaggerLibCSharp.Resource1.copy);
                MenuContainer.Items.Add(menuItem2);
                menuItem2.Click += new RoutedEventHandler(new RoutedEventHandler(new mainSplit3.TabbleMenuContext(akas, MenuKind, FilePanel, cleanupCode) { Mode = Misc.clipboardTabbles.copyOrMove.ComCopy }.Invoke));

                MenuItem menuItem3 = new MenuItem();
                string text = Tabbles_decl.sd(TaggerLibCSharp.Resource1.paste);

                // InputGestureText is display text only in WPF; it does not bind the key, so the
                // shortcut itself must be handled elsewhere.
                menuItem3.InputGestureText = "CTRL+V";
                menuItem3.Header = text;
                menuItem3.Click += new RoutedEventHandler(new RoutedEventHandler(new mainSplit3.TabblePasteClickHandler(uid, akas, MenuKind, FilePanel, cleanupCode).Invoke));
                MenuContainer.Items.Add(menuItem3);
                MenuContainer.Items.Add(new Separator());
                MenuItem menuItem4 = new MenuItem();
                string text2;
                // With more than one entry the del4 text is used with "{N}" replaced by count,
                // e.g. three entries and count "3" put "3" into the header; exactly one entry uses
                // deletet2 unchanged.
                if (!(akas.Length == 1))
                {
                    text2 = Tabbles_decl.sd(TaggerLibCSharp.Resource1.del4).Replace("{N}", count);
                }
                else
                {
                    text2 = Tabbles_decl.sd(TaggerLibCSharp.Resource1.deletet2);
                }
                string text3 = text2;
                menuItem4.Header = text3;
                menuItem4.Click += new RoutedEventHandler(new RoutedEventHandler(new mainSplit3.DeleteTabblesClickHandler(uid, akas, MenuKind, FilePanel, cleanupCode).Invoke));
                MenuContainer.Items.Add(menuItem4);
                MenuItem menuItem5 = new MenuItem();
                string text4 = Tabbles_decl.sd(TaggerLibCSharp.Resource1.ren2);
                menuItem5.Header = text4;
                FSharpAsync<Unit> fSharpAsync;
                // For an F# list, a non-null tail whose own tail is null means exactly one
                // element, so the rename branch runs only for a single entry and HeadOrDefault is
                // its value.
                var akasTails = akas.TailOrNull;
                if (akasTails != null && akas.TailOrNull.TailOrNull == null)
                {
                    int item1 = 0;
                    var hd = akas.HeadOrDefault;

                    phTabble pHtB = hd.Tabble;
                    // Decides whether rename is enabled: for a PhysicalWhereCase every tag leaves
                    // item1 at 0.
                    if (pHtB is phTabble.PhysicalWhereCase)
                    {
                        phTabble.PhysicalWhereCase ptw = (phTabble.PhysicalWhereCase)pHtB;
                        if (ptw.Item.Tag == 2)
                        {
                            item1 = 0;
                        }
                        else if (ptw.Item.Tag == 1)
                        {
                            item1 = 0;
                        }
                        else if (ptw.Item.Tag == 0)
                        {
                            item1 = 0;
                        }
                        else if (ptw.Item.Tag == 3)
                        {
                            item1 = 0;
                        }
                        else if (ptw.Item.Tag == 4)
                        {
                            item1 = 0;
                        }
                        else if (ptw.Item.Tag == 5)
                        {
                            item1 = 0;
                        }
                        else
                        {
                            item1 = 0;
                        }
                    }
                    else
                    {
                        // For a PhysicalSetCase only tags 0 and 1 set item1 to 1; tags 2, 3 and
                        // any other leave rename disabled.
                        phTabble.PhysicalSetCase pts = (phTabble.PhysicalSetCase)pHtB;
                        if (pts.Item.Tag == 0)
                        {
                            item1 = 1;
                        }
                        else if (pts.Item.Tag == 1)
                        {
                            item1 = 1;
                        }
                        else if (pts.Item.Tag == 2)
                        {
                            item1 = 0;
                        }
                        else if (pts.Item.Tag == 3)
                        {
                            item1 = 0;
                        }
                        else
                        {
                            item1 = 0;
                        }
                    }
                    // item1 is 1 only in the set-case tags above, so a single entry with
                    // PhysicalSetCase tag 0 enables rename and tag 2 does not.
                    bool flag = item1 != 0;
                    menuItem5.IsEnabled = flag;
                    // The handler is attached even when the item is disabled, and receives the
                    // single entry hd instead of the whole list.
                    menuItem5.Click += new RoutedEventHandler(new RoutedEventHandler(new mainSplit3.RenameMenuClickHandler(uid, MenuKind, FilePanel, cleanupCode, hd).Invoke));
                    fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else
                {
                    // With zero or several entries rename is disabled and no click handler is
                    // attached.
                    menuItem5.IsEnabled = false;

                    fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                // computation has already completed (Zero), so the bind below simply continues
                // into the delayed UnlinkMenuBuilder, which receives the rename item and adds
                // further entries after it.
                FSharpAsync<Unit> computation = fSharpAsync;
                FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit3.UnlinkMenuBuilder(uid, MenuContainer, akas, MenuKind, FilePanel, cleanupCode, close_dialog_if_open, ists_non_neg, menuItem5));
                FSharpFunc<Unit, FSharpAsync<Unit>> part = new mainSplit3.UnlinkMenuContinuation(computation2);
                // MakeAsync wraps UnlinkMenuBind so the binding happens only when the returned
                // async is activated by the caller.
                return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.UnlinkMenuBind(computation, part));
            }
        }

        /// <summary>
        /// Continuation for a bind: ignores its unit argument and returns the stored computation,
        /// so the second computation runs after the first completes.
        /// </summary>
        [Serializable]
        internal sealed class ComputationPassthrough : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal ComputationPassthrough(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly FSharpAsync<Unit> computation2;

            /// <summary>
            /// Returns the same async object on every call; it is not rebuilt.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Activation body that runs computation1 and then the async returned by part2, via
        /// AsyncPrimitives.Bind on the current context.
        /// </summary>
        [Serializable]
        internal sealed class FirstThenSecondStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal FirstThenSecondStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly FSharpAsync<Unit> computation1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Bind passes the context on, so cancellation and continuations of the outer async
                // flow through both parts.
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// First async step of the chain: adds the root item with a plus icon, an item with a minus
        /// icon, prepares a third item, and then continues into a delayed MenuBuildStep that adds
        /// the rest.
        /// </summary>
        [Serializable]
        internal sealed class TabbleMenuItemStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal TabbleMenuItemStep(Tabbles_decl.userData uid, System.Windows.Controls.ItemsControl cm, FSharpList<Misc.AkaEntry> akas, Misc.tabble_menu_kind tkm, FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp2, FSharpFunc<Unit, Unit> cleanupCode, FSharpFunc<Unit, Unit> close_dialog_if_open, string count, Misc.cosaSuccederebbeAlDoppioClickSulTabble cosaSuccederebbeAlDoppioClickSulTabble, FSharpList<Misc.AkaEntry> ists_non_neg, MenuItem mi, bool enab)
            {
                this.uid = uid;
                this.MenuContainer = cm;
                this.akas = akas;
                this.MenuKind = tkm;
                this.FilePanel = mfp2;
                this.cleanupCode = cleanupCode;
                this.close_dialog_if_open = close_dialog_if_open;
                this.count = count;
                this.cosaSuccederebbeAlDoppioClickSulTabble = cosaSuccederebbeAlDoppioClickSulTabble;
                this.ists_non_neg = ists_non_neg;
                this.MenuItemRoot = mi;
                this.enab = enab;
            }

            public Tabbles_decl.userData uid;

            public System.Windows.Controls.ItemsControl MenuContainer;

            public FSharpList<Misc.AkaEntry> akas;

            public Misc.tabble_menu_kind MenuKind;

            public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanel;

            public FSharpFunc<Unit, Unit> cleanupCode;

            public FSharpFunc<Unit, Unit> close_dialog_if_open;

            public string count;

            /// <summary>
            /// Its Tag decides whether the third item's header is shown in bold.
            /// </summary>
            public Misc.cosaSuccederebbeAlDoppioClickSulTabble cosaSuccederebbeAlDoppioClickSulTabble;

            public FSharpList<Misc.AkaEntry> ists_non_neg;

            /// <summary>
            /// Built by the caller; only its icon, enabled state and click are set here before it
            /// is added first.
            /// </summary>
            public MenuItem MenuItemRoot;

            /// <summary>
            /// Enabled state for the root item, computed by the caller.
            /// </summary>
            public bool enab;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                Image edit1 = new Image();
                // Width 16 keeps the icon at the small menu size for both plus and minus images.
                edit1.Width = 16;
                edit1.Source = Globals.gBitmapPlus16;

                MenuItemRoot.Icon = edit1;
                // The root item's enabled state comes from enab, unlike the minus item below,
                // which is computed here.
                MenuItemRoot.IsEnabled = enab;
                MenuItemRoot.Click += new RoutedEventHandler(new RoutedEventHandler(new mainSplit3.ClickStartHandler(uid, akas, MenuKind, FilePanel, cleanupCode).Invoke));
                MenuContainer.Items.Add(MenuItemRoot);
                MenuItem menuItem = new MenuItem();
                Image edit2 = new Image();
                edit2.Width = 16;
                edit2.Source = Globals.gBitmapMinus16;
                menuItem.Icon = edit2;
                string text;
                // This resource uses "[N]" as its placeholder, while del4 and close4 use "{N}", so
                // each Replace must keep its own bracket style.
                if (!(akas.Length == 1))
                {
                    text = Tabbles_decl.sd(TaggerLibCSharp.Resource1.subtr2_3).Replace("[N]", count);
                }
                else
                {
                    text = Tabbles_decl.sd(TaggerLibCSharp.Resource1.subtractTabble2);
                }
                string text2 = text;
                menuItem.Header = text2;
                MenuContainer.Items.Add(menuItem);
                bool akaCanBeDetaggified;
                // The minus item is enabled only with a file panel and when akaCanBeDetaggified_2_
                // holds for every entry; no panel means disabled, and an empty list with a panel
                // gives true.
                if (FilePanel != FSharpOption<TaggerLibCSharp.wnd_file_panel>.None)
                {
                    FSharpOption<TaggerLibCSharp.wnd_file_panel> fSharpOption = FilePanel;

                    TaggerLibCSharp.wnd_file_panel wnd_File_Panel = fSharpOption.Value;
                    akaCanBeDetaggified = SeqModule.ForAll(FSharpFunc<Misc.AkaEntry, bool>.FromConverter(akaa => mainSplit3.akaCanBeDetaggified_2_(wnd_File_Panel, akaa)), akas);
                }
                else
                {
                    akaCanBeDetaggified = false;

                }

                var finalResult50 = akaCanBeDetaggified;
                menuItem.IsEnabled = finalResult50;
                menuItem.Click += new RoutedEventHandler(new RoutedEventHandler(new mainSplit3.TabbleAddClickHandler(uid, akas, MenuKind, FilePanel, cleanupCode).Invoke));
                MenuItem menuItem2 = new MenuItem();
                string text3;
                // Same count rule as delete: several entries use close4 with "{N}" replaced, one
                // entry uses closeTabble2.
                if (!(akas.Length == 1))
                {
                    text3 = Tabbles_decl.sd(TaggerLibCSharp.Resource1.close4).Replace("{N}", count);
                }
                else
                {
                    text3 = Tabbles_decl.sd(TaggerLibCSharp.Resource1.closeTabble2);
                }
                string text4 = text3;
                FSharpAsync<Unit> fSharpAsync;
                // A Tag of 1 wraps the text in a Bold run inside a TextBlock; any other tag uses
                // the plain string as the header.
                if (cosaSuccederebbeAlDoppioClickSulTabble.Tag == 1)
                {
                    TextBlock textBlock = new TextBlock();
                    textBlock.Inlines.Add(new Bold(new Run(text4)));

                    menuItem2.Header = textBlock;
                    fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else
                {
                    menuItem2.Header = text4;
                    fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                FSharpAsync<Unit> computation = fSharpAsync;
                // menuItem2 is not added to the container here; MenuBuildStep adds it as its
                // MenuItemRoot, so it appears after the minus item and before the next separator.
                FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit3.MenuBuildStep(uid, MenuContainer, akas, MenuKind, FilePanel, cleanupCode, close_dialog_if_open, count, ists_non_neg, menuItem2));
                FSharpFunc<Unit, FSharpAsync<Unit>> part = new mainSplit3.ComputationPassthrough(computation2);
                // Same shape as MenuBuildStep's return: an already completed computation bound to
                // a passthrough that yields the delayed next step.
                return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.FirstThenSecondStep(computation, part));
            }
        }

        /// <summary>
        /// Continuation with the same behaviour as ComputationPassthrough: it discards its unit
        /// argument and returns the stored computation for a bind.
        /// </summary>
        [Serializable]
        internal sealed class ComputationPassthroughAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal ComputationPassthroughAsync(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly FSharpAsync<Unit> computation2;

            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Activation body with the same behaviour as FirstThenSecondStep: binds computation1 to
        /// part2 on the given context so part2's async runs after the first completes.
        /// </summary>
        [Serializable]
        internal sealed class FirstThenSecondAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal FirstThenSecondAsyncStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly FSharpAsync<Unit> computation1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public readonly FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
            }
        }
    }
