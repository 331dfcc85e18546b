using System;
using System.Threading;
using System.Windows.Controls;
using System.Windows;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class progressBar
{
    /// <summary>
    /// Builds an async that shows a modal progress window while f runs in the background, and
    /// yields (finished, result): (true, Some value) when f completed, or (false, None) when the
    /// window was closed through the cancel path first.
    /// </summary>
    public static FSharpAsync<Tuple<bool, FSharpOption<a>>> executeLongBlockingOperation<a>(FSharpOption<string> customMessage, FSharpOption<double> maxValProgressBar, FSharpFunc<CancellationToken, FSharpFunc<ProgressBar, FSharpAsync<a>>> f, FSharpFunc<Unit, Unit> contFinished, FSharpOption<FSharpFunc<Unit, Unit>> contCancel, FSharpOption<Window> owner)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Tuple<bool, FSharpOption<a>>>>.FromConverter(unitVar =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Tabbles_decl.disp(), FSharpFunc<Unit, FSharpAsync<Tuple<bool, FSharpOption<a>>>>.FromConverter(_arg1 =>
        {
            // The window, the two refs below and the token source are shared by the background
            // body, the Closing handler and the code after ShowDialog, so all of them must exist
            // before the body is started.
            var w = new TaggerLibCSharp.wnd_progress();
            if (customMessage != null)
            {
                var msg = customMessage.Value;
                w.lblMessage.Text = msg;
            }

            // With no maximum the bar is indeterminate; otherwise f drives it through the
            // ProgressBar it receives, with a range from 0 to the given value.
            if (maxValProgressBar == null)
                w.pb.IsIndeterminate = true;
            else
            {
                var v = maxValProgressBar.Value;
                w.pb.Maximum = v;
            }

            w.pb.Minimum = 0d;

            if (owner == null)
                w.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            else
            {
                var o = owner.Value;
                Misc.setOwnerSafe(w, o);
            }

            // Set by the body just before it closes the window, so the Closing handler can tell a
            // normal finish from a user close.
            FSharpRef<bool> finished = new FSharpRef<bool>(false);
            FSharpRef<FSharpOption<a>> codeReturnValue = new FSharpRef<FSharpOption<a>>(null);
            var ts = new CancellationTokenSource();
            CancellationToken cancToken = ts.Token;
            FSharpAsync<Unit> body = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar1 =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.TryWith(
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar2 =>
                    {
                        Thread.CurrentThread.CurrentUICulture =
                            new System.Globalization.CultureInfo(Misc.g_lang);
                        // f gets both the token and the bar; cancellation is caught here and only
                        // logged, so a cancelled run never reaches the Bind below and
                        // codeReturnValue stays None.
                        FSharpAsync<a> work = FSharpAsync.TryCancelled(FSharpFunc<CancellationToken, ProgressBar>.InvokeFast(f, cancToken, w.pb), FSharpFunc<OperationCanceledException, Unit>.FromConverter(
                        e =>
                        {
                            myLog.logPrint("operation canceled - executeLongBlockingOperation", null, false);
                            return null;
                        }));
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(work, FSharpFunc<a, FSharpAsync<Unit>>.FromConverter(ret =>
                        {
                            // Both refs are written before w.Close(), because Close raises
                            // Closing, and the handler must already see finished as true to let
                            // the window go without running contCancel.
                            codeReturnValue.contents = FSharpOption<a>.Some(ret);
                            finished.contents = true;
                            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Tabbles_decl.disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_arg3 =>
                            {
                                w.Close();
                                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                            }));
                        }));
                    })),
                    FSharpFunc<Exception, FSharpAsync<Unit>>.FromConverter(x => handleBodyException(x)))));

            // On a close before the work ends: without contCancel the close is refused, so the
            // dialog stays until the work finishes; with it, the token is cancelled and contCancel
            // runs once.
            w.Closing += (s, ea) =>
            {
                if (finished.contents)
                    return;
                if (contCancel == null)
                {
                    ea.Cancel = true;
                    return;
                }
                ts.Cancel();
                var udp = contCancel.Value;
                udp.Invoke(null);
            };

            // The button only cancels the token and calls Close; contCancel itself runs in the
            // Closing handler, which cancels the token again harmlessly.
            if (contCancel == null)
            {
                w.btn_cancel1.IsEnabled = false;
            }
            else
            {
                w.btn_cancel1.Click += delegate
                {
                    ts.Cancel();
                    w.Close();
                };
            }

            // The body must be started before ShowDialog, which blocks here until the window is
            // closed by the body or by the user.
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(body), FSharpOption<CancellationToken>.Some(cancToken));
            var dialog_result = w.ShowDialog();

            // contFinished runs only after a normal finish, once the dialog has returned.
            if (finished.contents)
            {
                contFinished.Invoke(null);
            }

            bool v1 = finished.contents;
            FSharpOption<a> v2 = codeReturnValue.contents;
            Tuple<bool, FSharpOption<a>> return_tuple = new Tuple<bool, FSharpOption<a>>(v1, v2);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(return_tuple);
        }))));
    }

    /// <summary>
    /// Same modal-progress pattern as executeLongBlockingOperation, but the async yields a plain
    /// value: f's result when it completes, or onCancel's result when the user closes the window
    /// first.
    /// </summary>
    public static FSharpAsync<b> computeInBg<b>(FSharpOption<FSharpFunc<Unit, b>> onCancel, FSharpOption<string> msg, FSharpFunc<CancellationToken, FSharpAsync<b>> f)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<b>>.FromConverter(unitVar =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Tabbles_decl.disp(), FSharpFunc<Unit, FSharpAsync<b>>.FromConverter(_arg1 =>
        {
            var w = new TaggerLibCSharp.wnd_progress();
            if (msg != null)
            {
                var msg2 = msg.Value;
                w.Title = msg2;
            }

            // No progress bar is passed to f here, so the bar is always indeterminate.
            w.pb.IsIndeterminate = true;
            w.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // Holds either f's result or onCancel's result, whichever path ends the dialog; the
            // code after ShowDialog reads only this ref.
            FSharpRef<FSharpOption<b>> gReturnedValue = new FSharpRef<FSharpOption<b>>(null);
            var ts = new CancellationTokenSource();

            FSharpRef<bool> finished = new FSharpRef<bool>(false);
            // When onCancel is present, a user close cancels the token and stores onCancel's
            // result as the value to return; without it the close is refused.
            w.Closing += (s, ea) =>
            {
                if (finished.contents)
                    return;
                if (onCancel == null)
                {
                    ea.Cancel = true;
                    return;
                }
                ts.Cancel();
                var udp = onCancel.Value;
                var res = udp.Invoke(null);
                gReturnedValue.contents = FSharpOption<b>.Some(res);
            };
            CancellationToken cancToken2 = ts.Token;
            FSharpAsync<Unit> body = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar1 =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.TryWith(
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar2 =>
                    {
                        Thread.CurrentThread.CurrentUICulture =
                            new System.Globalization.CultureInfo(Misc.g_lang);
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(f.Invoke(cancToken2), FSharpFunc<b, FSharpAsync<Unit>>.FromConverter(ret =>
                        {
                            // Stored before finished is set and the window is closed, so that when
                            // Closing fires it returns early and does not overwrite this value
                            // with onCancel's result.
                            gReturnedValue.contents = FSharpOption<b>.Some(ret);
                            finished.contents = true;
                            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Tabbles_decl.disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_arg3 =>
                            {
                                w.Close();
                                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                            }));
                        }));
                    })),
                    FSharpFunc<Exception, FSharpAsync<Unit>>.FromConverter(x => handleBgException(x)))));
            // The button is enabled only when onCancel is given, matching the Closing handler,
            // which refuses a close otherwise.
            w.btn_cancel1.IsEnabled = onCancel != null;
            if (onCancel != null)
            {
                w.btn_cancel1.Click += delegate
                {
                    ts.Cancel();
                    w.Close();
                };
            }

            // Started before ShowDialog because ShowDialog blocks this call until the window is
            // closed.
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(body), FSharpOption<CancellationToken>.Some(cancToken2));
            var dialog_result = w.ShowDialog();

            // The window can only close after the body stored a result or after the Closing
            // handler stored onCancel's result, so an empty ref here goes to fail2.
            if (gReturnedValue.contents == null)  // should never happen
            {
                var fail1 = Tabbles_decl.fail2<b>("progressBar.computeInBg: function did not return. This should never happen.");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(fail1);
            }
            else
            {
                // Holds f's result after a normal finish or onCancel's result after a cancel; the
                // two cases are not told apart to the caller.
                var not_finished = gReturnedValue.contents.Value;
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(not_finished);
            }
        }))));
    }
}
