using System;
using System.Xml.Linq;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Caching;
using static Tabbles_decl;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

/// User data store/load
public static partial class configFile {

    internal sealed partial class SetOverlayLogAndRemoveUsername : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            var log_overlay_handler_events = new XAttribute(XName.Get("log_overlay_handler_events"),
                                                            GlobalSettings.LogOverlayHandlerEvents.ToString());
            // Reached through SetFileWatcherLogAndRemoveOverlayLog, which has already removed this
            // attribute, so the Add meets no attribute with the same name.
            root.Add(log_overlay_handler_events);

            XAttribute username = root.Attribute(XName.Get("username"));
            // Attribute returns null when username is absent, so a document without it simply
            // skips the removal.
            if (username != null) {
                username.Remove();
            }
            // Zero completes at once with unit. It fills the first half of the bind so the next
            // link runs through the async machinery instead of being invoked inline.
            FSharpAsync<Unit> computation1 = DefaultAsyncBuilder.Zero();

            // Delay keeps SetUsernameAttribute from touching root until the bound async actually
            // runs, so this link's edits always land before the next link's.
            FSharpAsync<Unit> computation2 =
                DefaultAsyncBuilder.Delay<Unit>(new SetUsernameAttribute(UserData, doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ContinueWithUsername(computation2);

            // When started, the empty computation1 completes and part2, ignoring its unit result,
            // yields computation2, which carries the chain on to the username step.
            return AsyncPrimitives.MakeAsync<Unit>(new BindUsernameStep(computation1, part2));
        }
    }

    [Serializable]
    internal sealed class OverlayLogContinuation : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpAsync<Unit> computation2;

        internal OverlayLogContinuation(FSharpAsync<Unit> computation2) {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
            return computation2;
        }
    }

    [Serializable]
    internal sealed class OverlayLogBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal OverlayLogBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed class SetFileWatcherLogAndRemoveOverlayLog : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpOption<userData> UserDataOption;
        public XDocument doc;
        public XElement root;

        internal SetFileWatcherLogAndRemoveOverlayLog(FSharpOption<userData> ud, XDocument doc, XElement root) {
            this.UserDataOption = ud;
            this.doc = doc;
            this.root = root;
        }

        /// <summary>
        /// Adds log_file_system_watcher_events, which the previous link removed so that this Add
        /// finds no duplicate; XElement.Add throws on a duplicate attribute name. It then clears
        /// log_overlay_handler_events so that SetOverlayLogAndRemoveUsername can add it back with
        /// the current value.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            XAttribute log_file_system_watcher_events = new XAttribute(XName.Get("log_file_system_watcher_events"),
                                                                       ConfigValues.gLogFileSystemWatcherEvents.ToString());
            root.Add(log_file_system_watcher_events);

            XAttribute log = root.Attribute(XName.Get("log_overlay_handler_events"));
            if (log != null) {
                log.Remove();
            }
            FSharpAsync<Unit> computation1 = DefaultAsyncBuilder.Zero();

            FSharpAsync<Unit> computation2 =
                DefaultAsyncBuilder.Delay<Unit>(new SetOverlayLogAndRemoveUsername(UserDataOption, doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new OverlayLogContinuation(computation2);

            return AsyncPrimitives.MakeAsync<Unit>(new OverlayLogBind(computation1, part2));
        }
    }

    [Serializable]
    internal sealed class FileWatcherLogContinuation : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpAsync<Unit> computation2;

        internal FileWatcherLogContinuation(FSharpAsync<Unit> computation2) {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
            return computation2;
        }
    }

    [Serializable]
    internal sealed class FileWatcherLogBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal FileWatcherLogBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed class RemoveFileWatcherLogAndDelay : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpOption<userData> UserDataOption;
        public XDocument doc;
        public XElement root;

        internal RemoveFileWatcherLogAndDelay(FSharpOption<userData> ud, XDocument doc, XElement root) {
            this.UserDataOption = ud;
            this.doc = doc;
            this.root = root;
        }

        /// <summary>
        /// Splitting the removal and the re-add across two links works because each link's edits
        /// finish before the delayed next link starts.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            XAttribute log = root.Attribute(XName.Get("log_file_system_watcher_events"));
            if (log != null) {
                log.Remove();
            }
            FSharpAsync<Unit> computation1 = DefaultAsyncBuilder.Zero();

            FSharpAsync<Unit> computation2 =
                DefaultAsyncBuilder.Delay<Unit>(new SetFileWatcherLogAndRemoveOverlayLog(UserDataOption, doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new FileWatcherLogContinuation(computation2);

            return AsyncPrimitives.MakeAsync<Unit>(new FileWatcherLogBind(computation1, part2));
        }
    }

    [Serializable]
    internal sealed class RemoveFileWatcherLogContinuation : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpAsync<Unit> computation2;

        internal RemoveFileWatcherLogContinuation(FSharpAsync<Unit> computation2) {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
            return computation2;
        }
    }

    [Serializable]
    internal sealed class RemoveFileWatcherLogBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal RemoveFileWatcherLogBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed class ApplyNormalDrivesFrequency : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpOption<userData> UserDataOption;
        public XDocument doc;
        public XElement root;

        internal ApplyNormalDrivesFrequency(FSharpOption<userData> ud, XDocument doc, XElement root) {
            this.UserDataOption = ud;
            this.doc = doc;
            this.root = root;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            FSharpAsync<Unit> computation1;
            // F# represents None as null, so a null here means the setting was never loaded.
            FSharpOption<int> gFrequencyRestartFswatcherNormalDrivesInSeconds =
                configFile.gFrequencyRestartFswatcherNormalDrivesInSeconds;

            if (gFrequencyRestartFswatcherNormalDrivesInSeconds == null) {
                // If fail2 returns rather than throws, computation1 falls back to Zero. The chain
                // then still reaches the later links, leaving any existing frequency attribute
                // untouched.
                fail2<Unit>("gFrequencyRestartFswatcherNormalDrivesInSeconds not loaded");
                computation1 = DefaultAsyncBuilder.Zero();
            } else {
                // Example: an option holding 300 gives seconds = 300, which is passed together
                // with root to the delayed WriteNormalDrivesFrequency.
                int seconds = gFrequencyRestartFswatcherNormalDrivesInSeconds.Value;

                XAttribute freq_restart_fswatcher_normal_drives_seconds =
                    root.Attribute(XName.Get("freq_restart_fswatcher_normal_drives_seconds"));
                // Removing any old freq_restart_fswatcher_normal_drives_seconds attribute first
                // lets the delayed write add a fresh one without hitting a duplicate name.
                if (freq_restart_fswatcher_normal_drives_seconds != null) {
                    freq_restart_fswatcher_normal_drives_seconds.Remove();
                }
                FSharpAsync<Unit> removal = DefaultAsyncBuilder.Zero();

                FSharpAsync<Unit> addition = DefaultAsyncBuilder.Delay<Unit>(new WriteNormalDrivesFrequency(root, seconds));
                FSharpFunc<Unit, FSharpAsync<Unit>> additionStep = new ReturnSecondComputation(addition);
                // The removal has already happened eagerly above and the removal computation is
                // just Zero. Only the write using seconds is deferred, and it runs before
                // computation2.
                computation1 = AsyncPrimitives.MakeAsync<Unit>(new SequenceBinder(removal, additionStep));
            }

            // Built in both branches, so the remaining links run whether or not the frequency was
            // loaded.
            FSharpAsync<Unit> computation2 =
                DefaultAsyncBuilder.Delay<Unit>(new RemoveFileWatcherLogAndDelay(UserDataOption, doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new RemoveFileWatcherLogContinuation(computation2);

            return AsyncPrimitives.MakeAsync<Unit>(new RemoveFileWatcherLogBind(computation1, part2));
        }
    }

    [Serializable]
    internal sealed class NormalDrivesFrequencyContinuation : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpAsync<Unit> computation2;

        internal NormalDrivesFrequencyContinuation(FSharpAsync<Unit> computation2) {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
            return computation2;
        }
    }

    [Serializable]
    internal sealed class NormalDrivesFrequencyBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal NormalDrivesFrequencyBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed class PreviewImgHeightStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpOption<userData> UserDataOption;
        public XDocument doc;
        public XElement root;

        internal PreviewImgHeightStep(FSharpOption<userData> ud, XDocument doc, XElement root) {
            this.UserDataOption = ud;
            this.doc = doc;
            this.root = root;
        }

        /// <summary>
        /// Writes preview_img_height from ConfigValues.gHtImagePreviewSidePanelRow, then handles
        /// the network-drive frequency, then hands off to the next link. Each later link edits root
        /// only when the async from the one before reaches it, giving this order: network
        /// frequency, normal frequency, file-watcher log flag, overlay log flag, username.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            XAttribute preview_img_height =
                new XAttribute(XName.Get("preview_img_height"), ConfigValues.gHtImagePreviewSidePanelRow.ToString());
            root.Add(preview_img_height);

            FSharpAsync<Unit> computation1;
            FSharpOption<int> gFrequencyRestartFswatcherNetworkDrivesInSeconds =
                configFile.gFrequencyRestartFswatcherNetworkDrivesInSeconds;

            // A null option means not loaded; that case is reported through fail2 and skips the
            // attribute rewrite.
            if (gFrequencyRestartFswatcherNetworkDrivesInSeconds == null) {
                fail2<Unit>("gFrequencyRestartFswatcherNetworkDrivesInSeconds  not loaded");
                computation1 = DefaultAsyncBuilder.Zero();
            } else {
                // Example: an option holding 600 yields seconds = 600 for
                // WriteNetworkDrivesFrequency.
                int seconds = gFrequencyRestartFswatcherNetworkDrivesInSeconds.Value;

                XAttribute freq_restart_fswatcher_network_drives_seconds =
                    root.Attribute(XName.Get("freq_restart_fswatcher_network_drives_seconds"));
                // Clears the old network-drive frequency attribute eagerly so the deferred write
                // can add it again without a duplicate.
                if (freq_restart_fswatcher_network_drives_seconds != null) {
                    freq_restart_fswatcher_network_drives_seconds.Remove();
                }
                FSharpAsync<Unit> removal = DefaultAsyncBuilder.Zero();

                FSharpAsync<Unit> addition = DefaultAsyncBuilder.Delay<Unit>(new WriteNetworkDrivesFrequency(root, seconds));
                FSharpFunc<Unit, FSharpAsync<Unit>> additionStep = new ReturnComputation(addition);
                // Same shape as the normal-drive branch: only the write is deferred into
                // computation1, which finishes before ApplyNormalDrivesFrequency starts.
                computation1 = AsyncPrimitives.MakeAsync<Unit>(new SequenceStep(removal, additionStep));
            }

            // The normal-drive link is delayed, so its option check and XML edits wait until this
            // link's computation1 has completed.
            FSharpAsync<Unit> computation2 =
                DefaultAsyncBuilder.Delay<Unit>(new ApplyNormalDrivesFrequency(UserDataOption, doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new NormalDrivesFrequencyContinuation(computation2);

            return AsyncPrimitives.MakeAsync<Unit>(new NormalDrivesFrequencyBind(computation1, part2));
        }
    }

    [Serializable]
    internal sealed class NetworkDrivesFrequencyContinuation : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpAsync<Unit> computation2;

        internal NetworkDrivesFrequencyContinuation(FSharpAsync<Unit> computation2) {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
            return computation2;
        }
    }
}
