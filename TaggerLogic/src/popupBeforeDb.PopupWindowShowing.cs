using System;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class popupBeforeDb
{
    /// <summary>
    /// The popups on screen, most recent first.
    /// </summary>
    public static FSharpList<wnd_popup> g_visible_popups
    {
        get { return Caching.PopupState.PendingPopups; }
        set { Caching.PopupState.PendingPopups = value; }
    }

    /// <summary>
    /// How long a popup of the given duration stays on screen. DurLong, the only duration the
    /// code names, is taken as 15 seconds: the code gives no length.
    /// </summary>
    internal static TimeSpan timeOnScreen(PopupDuration d) => TimeSpan.FromSeconds(15);

    /// <summary>
    /// The popup window that registerGlobalFunctions puts in retry.showPopup2: title, text,
    /// actions, kind and colour come first, the picture and the tags last.
    /// </summary>
    internal sealed class PopupShower : OptimizedClosures.FSharpFunc<string, string, FSharpList<Tuple<string, FSharpAsync<Unit>>>, popupKind, Misc.popupColor, FSharpFunc<FSharpOption<ImageSource>, FSharpFunc<FSharpList<phTag>, Unit>>>
    {
        internal static readonly PopupShower Instance = new PopupShower();

        public override FSharpFunc<FSharpOption<ImageSource>, FSharpFunc<FSharpList<phTag>, Unit>> Invoke(string title, string text, FSharpList<Tuple<string, FSharpAsync<Unit>>> actions, popupKind kind, Misc.popupColor color)
        {
            return new PopupWindowShower(title, text, actions, kind, color);
        }
    }

    internal sealed class PopupWindowShower : OptimizedClosures.FSharpFunc<FSharpOption<ImageSource>, FSharpList<phTag>, Unit>
    {
        public string title;
        public string text;
        public FSharpList<Tuple<string, FSharpAsync<Unit>>> actions;
        public popupKind kind;
        public Misc.popupColor color;

        internal PopupWindowShower(string title, string text, FSharpList<Tuple<string, FSharpAsync<Unit>>> actions, popupKind kind, Misc.popupColor color)
        {
            this.title = title;
            this.text = text;
            this.actions = actions;
            this.kind = kind;
            this.color = color;
        }

        /// <summary>
        /// The popup is shown on the UI thread, whatever thread asks for it.
        /// </summary>
        public override Unit Invoke(FSharpOption<ImageSource> image, FSharpList<phTag> tags)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() => showPopupWindow(title, text, actions, kind, color, image, tags)));
            return null;
        }
    }

    /// <summary>
    /// Fills a popup window and shows it at the bottom right of the screen, above the popups
    /// already there. Each action is a link that closes the popup and runs the action; the popup
    /// also closes by itself after its time on screen. It is among g_visible_popups while shown.
    /// </summary>
    internal static void showPopupWindow(string title, string text, FSharpList<Tuple<string, FSharpAsync<Unit>>> actions, popupKind kind, Misc.popupColor color, FSharpOption<ImageSource> image, FSharpList<phTag> tags)
    {
        wnd_popup w = new wnd_popup { kind = kind };
        w.img.Source = image == null ? null : image.Value;
        w.lblTitle.Text = title;
        w.lblText.Text = text;
        w.lblTags.Text = string.Join(", ", tags.Select(t => t.pgName));
        w.border.Background = color.Equals(Misc.popupColor.PopupColorError) ? Brushes.MistyRose : color.Equals(Misc.popupColor.PopupColorOneClickTagging) ? Brushes.Honeydew : Brushes.White;
        foreach (Tuple<string, FSharpAsync<Unit>> action in actions)
        {
            Hyperlink link = new Hyperlink(new Run(action.Item1));
            link.Click += (s, e) =>
            {
                w.Close();
                Misc.AsyncStartImmediateCatch(action.Item2);
            };
            w.spLinks.Children.Add(new System.Windows.Controls.TextBlock(link));
        }
        DispatcherTimer timer = new DispatcherTimer { Interval = timeOnScreen(Caching.PopupState.DefaultDuration) };
        timer.Tick += (s, e) => w.Close();
        w.Closed += (s, e) =>
        {
            timer.Stop();
            g_visible_popups = ListModule.Filter(FSharpFunc<wnd_popup, bool>.FromConverter(p => p != w), g_visible_popups);
        };
        g_visible_popups = FSharpList<wnd_popup>.Cons(w, g_visible_popups);
        w.Show();
        Rect area = SystemParameters.WorkArea;
        w.Left = area.Right - w.ActualWidth - 8;
        w.Top = area.Bottom - g_visible_popups.Sum(p => p.ActualHeight + 8);
        timer.Start();
    }
}
