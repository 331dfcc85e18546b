using System;
using System.Xml.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;


public static partial class configFile
    {
    internal sealed partial class ConnectionInfoFromDocument : FSharpFunc<XDocument, FSharpAsync<Misc.connectionInfoFromConfig>>
        {
        public override FSharpAsync<Misc.connectionInfoFromConfig> Invoke( XDocument doc )
            {
            // Every later step dereferences root, so the document must have a top-level element
            // named "config".
            XElement root = doc.Element( "config" );

            // For the PfTabbles form whose Item is 4, comment search is forced off and the
            // attribute is ignored. For any other form, a missing attribute means true. Each
            // present value goes through bool.Parse, which accepts "true"/"false" in any case and
            // throws FormatException on anything else.
            if ( (!(Tabbles_decl.gProdForm is Tabbles_decl.prodForm.PfTabbles)) || (((Tabbles_decl.prodForm.PfTabbles)Tabbles_decl.gProdForm).Item != 4) )
                {
                var searchInComments =
                    root.Attribute( "search_in_comments" );
                gSearchInComments = Equals( searchInComments, null ) ? true :
                    bool.Parse( searchInComments.Value.ToString() );
                }
            else
                {
                gSearchInComments = false;
                }


            var searchInFilePaths =
                root.Attribute( "search_in_file_paths" );
            // Unlike the comment search, a missing attribute here defaults to false.
            gSearchInFilePaths = Equals( searchInFilePaths, null ) ? false :
                bool.Parse( searchInFilePaths.Value.ToString() );


            var searchInWindowsIndex =
                    root.Attribute( "search_in_windows_index" );
            gSearchInWindowsIndex = Equals( searchInWindowsIndex, null ) ? true :
                bool.Parse( searchInWindowsIndex.Value.ToString() );


            var searchInTagNames =
                    root.Attribute( "search_in_tag_names" );
            gSearchInTagNames = Equals( searchInTagNames, null ) ? true :
                bool.Parse( searchInTagNames.Value.ToString() );


            // This uses the same product-form test as the comment search: content search is forced
            // off for PfTabbles with Item 4, and otherwise defaults to true when absent.
            if ( (!(Tabbles_decl.gProdForm is Tabbles_decl.prodForm.PfTabbles)) || (((Tabbles_decl.prodForm.PfTabbles)Tabbles_decl.gProdForm).Item != 4) )
                {
                var searchInFileContent =
                        root.Attribute( "search_in_file_content" );
                gSearchInFileContent = Equals( searchInFileContent, null ) ? true :
                    bool.Parse( searchInFileContent.Value.ToString() );
                }
            else
                {
                gSearchInFileContent = false;
                }


            var showAdvancedSearchOptions =
                    root.Attribute( "show_advanced_search_options" );
            gShowAdvancedSearchOptionsInAltS = Equals( showAdvancedSearchOptions, null ) ? false :
                bool.Parse( showAdvancedSearchOptions.Value.ToString() );


            var mdfFolderTabblesLocal =
                    root.Attribute( "mdf_folder_tabbles_local" );
            // The folder path is taken verbatim, without trimming. Only a missing attribute falls
            // back to the computed default, so an empty attribute yields an empty path.
            Misc.gFolderContainingMdfTabblesLocal = Equals( mdfFolderTabblesLocal, null ) ? defaultFolderContainingMdfTabblesLocal() :
                mdfFolderTabblesLocal.Value.ToString();


            var globalShortcutAltC =
                    root.Attribute( "global_shortcut_quick_combine" );
            gGlobalShortcutAltC = Equals( globalShortcutAltC, null ) ? true :
                bool.Parse( globalShortcutAltC.Value.ToString() );


            var globalShortcutAltS =
                root.Attribute( "global_shortcut_global_search" );
            gGlobalShortcutAltS = Equals( globalShortcutAltS, null ) ? true :
            bool.Parse( globalShortcutAltS.Value.ToString() );


            var powerFolderIntegrationAttribute =
                    root.Attribute( "powerfolder_integration" );
            gPowerFolderIntegration = Equals( powerFolderIntegrationAttribute, null ) ? false :
                bool.Parse( powerFolderIntegrationAttribute.Value.ToString() );


            var LogFileSystemWatcherEvents =
                    root.Attribute( "log_file_system_watcher_events" );
            gLogFileSystemWatcherEvents = Equals( LogFileSystemWatcherEvents, null ) ? false :
                bool.Parse( LogFileSystemWatcherEvents.Value.ToString() );


            var LogOverlayHandlerEvents =
                    root.Attribute( "log_overlay_handler_events" );
            MiscBeforeDb.gLogOverlayHandlerEvents = Equals( LogOverlayHandlerEvents, null ) ? false :
                bool.Parse( LogOverlayHandlerEvents.Value.ToString() );

            // The user name is trimmed. A missing attribute gives null, which F# treats as None.
            var username = root.Attribute( "username" );
            FSharpOption<string> sqlUserName = Equals( username, null ) ? null : FSharpOption<string>.Some( username.Value.ToString().Trim() );

            var password = root.Attribute( "password" );
            // The password is not trimmed, so surrounding whitespace is kept as part of it.
            FSharpOption<string> sqlPassword = Equals( password, null ) ? null : FSharpOption<string>.Some( password.Value.ToString() );

            var connectionStringToSqlDirect =
                    root.Attribute( "connection" );
            FSharpOption<string> setSqlDirect = null;
            // A connection attribute that is empty or whitespace-only counts as absent. For
            // example, "  " trims to "" and leaves setSqlDirect as None.
            if ( !Equals( connectionStringToSqlDirect, null ) )
                {
                var trimmedConnection = connectionStringToSqlDirect.Value.ToString().Trim();
                if ( !string.Equals( trimmedConnection, "" ) ) setSqlDirect = FSharpOption<string>.Some( trimmedConnection );
                }

            // The global is overwritten only when a connection string was found, so a value set
            // earlier survives a config that lacks one.
            if ( setSqlDirect != null )
                {
                gConnectionStringToSqlDirect = setSqlDirect;
                }

            // All global flags above are already set at this point. The returned async runs an
            // empty step first and then the continuation, which hands back sqlCreds. The delayed
            // closure receives root and the parsed options, and it runs only when the returned
            // async is executed.
            FSharpAsync<Unit> afterConnection = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Misc.connectionInfoFromConfig> sqlCreds =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Misc.connectionInfoFromConfig>(
                    new ConnectionInfoClosure( root, sqlUserName, sqlPassword, setSqlDirect ) );
            FSharpFunc<Unit, FSharpAsync<Misc.connectionInfoFromConfig>> continuation = new DelayedConnectionInfo( sqlCreds );
            return AsyncPrimitives.MakeAsync<Misc.connectionInfoFromConfig>( new SequencedConnectionInfo( afterConnection, continuation ) );
            }

        /// <summary>
        /// This is a shared instance. The class has no fields, so one instance serves all callers.
        /// </summary>
        internal static readonly ConnectionInfoFromDocument Instance = new ConnectionInfoFromDocument();
        }


    /// <summary>
    /// This closure binds two steps. It runs the document-producing async and feeds its XDocument
    /// to binder within the caller's activation, so cancellation and continuations carry through.
    /// </summary>
    [Serializable]
    internal sealed class DocumentBinder : FSharpFunc<AsyncActivation<Misc.connectionInfoFromConfig>, AsyncReturn>
        {
        public FSharpAsync<XDocument> doc;
        public FSharpFunc<XDocument, FSharpAsync<Misc.connectionInfoFromConfig>> binder;

        internal DocumentBinder( FSharpAsync<XDocument> doc, FSharpFunc<XDocument, FSharpAsync<Misc.connectionInfoFromConfig>> binder )
            {
            this.doc = doc;
            this.binder = binder;
            }

        public override AsyncReturn Invoke( AsyncActivation<Misc.connectionInfoFromConfig> ctxt )
            {
            // Bind completes doc first. Binder's async is obtained only after that and then runs
            // in the same context.
            return AsyncPrimitives.Bind<Misc.connectionInfoFromConfig, XDocument>( ctxt, doc, binder );
            }
        }


    /// <summary>
    /// Invoking this with unit only builds the load-then-read async. Nothing is loaded until that
    /// async is started.
    /// </summary>
    [Serializable]
    internal sealed class ConfigLoadAsync : FSharpFunc<Unit, FSharpAsync<Misc.connectionInfoFromConfig>>
        {
        internal ConfigLoadAsync()
            {
            }

        public override FSharpAsync<Misc.connectionInfoFromConfig> Invoke( Unit unitVar )
            {
            // Because of Delay, the loader function is called each time the async runs, so every
            // run reads the document afresh.
            FSharpAsync<XDocument> loadDocument = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<XDocument>( DelayedDocumentLoad.Instance );
            FSharpFunc<XDocument, FSharpAsync<Misc.connectionInfoFromConfig>> readConfig = ConnectionInfoFromDocument.Instance;
            return AsyncPrimitives.MakeAsync<Misc.connectionInfoFromConfig>( new DocumentBinder( loadDocument, readConfig ) );
            }

        internal static readonly ConfigLoadAsync Instance = new ConfigLoadAsync();
        }


    [Serializable]
    internal sealed partial class WriteNetworkDrivesFrequency : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
        /// <summary>
        /// The element and integer are captured once by the constructor and kept in public fields.
        /// </summary>
        public XElement root;
        public int freq;

        /// <summary>
        /// The constructor stores both values without checking them, so root may be null and freq
        /// may be any int.
        /// </summary>
        internal WriteNetworkDrivesFrequency( XElement root, int freq )
            {
            this.root = root;
            this.freq = freq;
            }
        }


    /// <summary>
    /// This continuation ignores its unit argument and returns the same prebuilt async on every
    /// call. That lets a Bind treat a ready computation as the second half of a sequence.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
        public FSharpAsync<Unit> computation2;

        internal ReturnComputation( FSharpAsync<Unit> computation2 )
            {
            this.computation2 = computation2;
            }

        public override FSharpAsync<Unit> Invoke( Unit unitVar0 )
            {
            return computation2;
            }
        }


    /// <summary>
    /// This closure sequences computation1 and then the async that part2 returns, all within the
    /// activation context it is given.
    /// </summary>
    [Serializable]
    internal sealed class SequenceStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceStep( FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2 )
            {
            this.computation1 = computation1;
            this.part2 = part2;
            }

        public override AsyncReturn Invoke( AsyncActivation<Unit> ctxt )
            {
            // Part2 is invoked only after computation1 completes. Its result determines the
            // overall completion.
            return AsyncPrimitives.Bind<Unit, Unit>( ctxt, computation1, part2 );
            }
        }


    [Serializable]
    internal sealed partial class WriteNormalDrivesFrequency : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
        /// <summary>
        /// These fields hold the captured element and integer, as in the network-drives closure.
        /// </summary>
        public XElement root;
        public int freq;

        internal WriteNormalDrivesFrequency( XElement root, int freq )
            {
            this.root = root;
            this.freq = freq;
            }
        }


    /// <summary>
    /// This has the same behaviour as ReturnComputation: it returns the stored async whenever it is
    /// called.
    /// </summary>
    [Serializable]
    internal sealed class ReturnSecondComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
        public FSharpAsync<Unit> computation2;

        internal ReturnSecondComputation( FSharpAsync<Unit> computation2 )
            {
            this.computation2 = computation2;
            }

        public override FSharpAsync<Unit> Invoke( Unit unitVar0 )
            {
            return computation2;
            }
        }


    /// <summary>
    /// This has the same behaviour as SequenceStep: it binds computation1 and then part2 in one
    /// activation.
    /// </summary>
    [Serializable]
    internal sealed class SequenceBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceBinder( FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2 )
            {
            this.computation1 = computation1;
            this.part2 = part2;
            }

        public override AsyncReturn Invoke( AsyncActivation<Unit> ctxt )
            {
            return AsyncPrimitives.Bind<Unit, Unit>( ctxt, computation1, part2 );
            }
        }


    /// <summary>
    /// This closure writes the third confid tag name from the user data onto the element. When the
    /// option is None (null), the element is left unchanged.
    /// </summary>
    [Serializable]
    internal sealed class AddConfidTagAttribute : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
        public XElement root;
        public Tabbles_decl.userData ud;

        internal AddConfidTagAttribute( XElement root, Tabbles_decl.userData ud )
            {
            this.root = root;
            this.ud = ud;
            }

        public override FSharpAsync<Unit> Invoke( Unit unitVar )
            {
            FSharpOption<string> nameConfidTag3 = ud.udNameOfConfidTag3;
            if ( nameConfidTag3 != null )
                {
                // XElement.Add throws InvalidOperationException if an attribute with this name
                // already exists. That is why RemoveConfidTagAttribute deletes any existing one
                // before this step runs.
                root.Add( new XAttribute( "nameConfidTag3", nameConfidTag3.Value ) );
                }
            // The attribute is written synchronously while Invoke runs. The async returned
            // afterwards does nothing.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }


    /// <summary>
    /// This continuation returns the delayed add step prepared by RemoveConfidTagAttribute.
    /// </summary>
    [Serializable]
    internal sealed class ReturnConfidTagComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
        public FSharpAsync<Unit> computation2;

        internal ReturnConfidTagComputation( FSharpAsync<Unit> computation2 )
            {
            this.computation2 = computation2;
            }

        public override FSharpAsync<Unit> Invoke( Unit unitVar0 )
            {
            return computation2;
            }
        }


    /// <summary>
    /// This closure runs computation1 and then part2's async, keeping the removal-before-add order.
    /// </summary>
    [Serializable]
    internal sealed class SequenceThen : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceThen( FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2 )
            {
            this.computation1 = computation1;
            this.part2 = part2;
            }

        public override AsyncReturn Invoke( AsyncActivation<Unit> ctxt )
            {
            return AsyncPrimitives.Bind<Unit, Unit>( ctxt, computation1, part2 );
            }
        }


    /// <summary>
    /// This closure replaces the nameConfidTag3 attribute. The old one is removed at once, and the
    /// add is deferred into the returned async.
    /// </summary>
    [Serializable]
    internal sealed class RemoveConfidTagAttribute : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
        public XElement root;
        public Tabbles_decl.userData ud;

        internal RemoveConfidTagAttribute( XElement root, Tabbles_decl.userData ud )
            {
            this.root = root;
            this.ud = ud;
            }

        public override FSharpAsync<Unit> Invoke( Unit unitVar )
            {
            // Removal happens when Invoke is called, before the returned async starts. A missing
            // attribute is skipped.
            var existing = root.Attribute( "nameConfidTag3" );
            if ( !Equals( existing, null ) )
                {
                existing.Remove();
                }
            FSharpAsync<Unit> afterRemoval = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            // Delay postpones AddConfidTagAttribute until the sequence runs, after the empty first
            // step. That ordering is what keeps the Add from colliding with the old attribute.
            FSharpAsync<Unit> addAttribute = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>( new AddConfidTagAttribute( root, ud ) );
            FSharpFunc<Unit, FSharpAsync<Unit>> next = new ReturnConfidTagComputation( addAttribute );
            return AsyncPrimitives.MakeAsync<Unit>( new SequenceThen( afterRemoval, next ) );
            }
        }


    /// <summary>
    /// Like the other Return* closures, this one returns its stored async unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ReturnStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
        public FSharpAsync<Unit> computation2;

        internal ReturnStep( FSharpAsync<Unit> computation2 )
            {
            this.computation2 = computation2;
            }

        public override FSharpAsync<Unit> Invoke( Unit unitVar0 )
            {
            return computation2;
            }
        }


    /// <summary>
    /// ChainSteps binds computation1 and then part2 in the given activation, the same pattern as
    /// SequenceStep.
    /// </summary>
    [Serializable]
    internal sealed class ChainSteps : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal ChainSteps( FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2 )
            {
            this.computation1 = computation1;
            this.part2 = part2;
            }

        public override AsyncReturn Invoke( AsyncActivation<Unit> ctxt )
            {
            return AsyncPrimitives.Bind<Unit, Unit>( ctxt, computation1, part2 );
            }
        }


    [Serializable]
    internal sealed partial class WriteConfidTag2Name : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
        /// <summary>
        /// The element and user data are captured for this step and kept in public fields.
        /// </summary>
        public XElement root;
        public Tabbles_decl.userData ud;

        /// <summary>
        /// The constructor stores both references without null checks.
        /// </summary>
        internal WriteConfidTag2Name( XElement root, Tabbles_decl.userData ud )
            {
            this.root = root;
            this.ud = ud;
            }
        }
    }
