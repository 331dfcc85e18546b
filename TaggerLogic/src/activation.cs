/*
 * Builds license deactivation and activation checks as chained asynchronous workflows, each step a
 * small function object whose Invoke either completes at once with a fixed value or binds one
 * async computation to the next step. Deactivation runs a database step through
 * sqlServerInterop.ccr_toDel, then the central server call disattivaLicenzaServerCentrale, then
 * updateUidFromDb, and finally hands the server's two flags to LicenseResultOperation. Two
 * FSharpRef cells created at the start are shared between the database step and the server step. A
 * separate check unscrambles an activation response, splits it into six fields and compares them
 * with the local serial, machine name, Windows user, license type and hardware fingerprint.
 * SaveAcResponseAsync stores an entered response through the database, and each
 * ActivationResultReturn class completes immediately with the activationResult it holds.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;
using static Misc;


public static partial class activation
{

    internal sealed partial class AsyncBindUnitToFlags : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
    {
        /// <summary>
        /// Continues ctxt by running this.computation to completion and passing its unit result to
        /// this.binder, whose async then supplies the pair of flags as the overall result.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
        {
            return AsyncPrimitives.Bind<Tuple<bool, bool>, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }
    /// <summary>
    /// Last continuation of deactivation: receives the flag pair from the server call, refreshes
    /// the user data from the database, and only then lets LicenseResultOperation act on the flags,
    /// which it carries unchanged.
    /// </summary>
    [Serializable]
    internal sealed class UidUpdateThenCheck : FSharpFunc<Tuple<bool, bool>, FSharpAsync<Tuple<bool, bool>>>
    {
        /// <summary>
        /// Credentials of the user being deactivated; only udUserName and udPassword are read here.
        /// </summary>
        public userData UserData;

        [DebuggerNonUserCode]
        internal UidUpdateThenCheck(userData UserData)
        {
            this.UserData = UserData;
        }

        public override FSharpAsync<Tuple<bool, bool>> Invoke(Tuple<bool, bool> _arg3)
        {
            // Both flags are unpacked now but not acted on until updateUidFromDb finishes, because
            // they travel in LicenseResultOperation's constructor rather than through the bind.
            bool item = _arg3.Item1;
            bool item2 = _arg3.Item2;
            FSharpAsync<Microsoft.FSharp.Core.Unit> awaitbl = activation.updateUidFromDb(this.UserData.udUserName, this.UserData.udPassword);
            FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<bool, bool>>> binder = new LicenseResultOperation(item, item2);
            // MakeAsync wraps the bind so that the database refresh and the flag handling run in
            // order when the returned workflow is executed.
            return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new AsyncBindUnitToFlags(awaitbl, binder));
        }
    }
    /// <summary>
    /// Bind step whose first computation and continuation both deal in the flag pair;
    /// DeactivateLicenseStep uses it to feed the server's result into UidUpdateThenCheck.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindFlags : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Tuple<bool, bool>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Tuple<bool, bool>, FSharpAsync<Tuple<bool, bool>>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindFlags(FSharpAsync<Tuple<bool, bool>> computation, FSharpFunc<Tuple<bool, bool>, FSharpAsync<Tuple<bool, bool>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
        {
            // The flag pair produced by computation becomes the argument of binder, and the
            // binder's own flag pair is what ctxt finally receives.
            return AsyncPrimitives.Bind<Tuple<bool, bool>, Tuple<bool, bool>>(ctxt, this.computation, this.binder);
        }
    }
    /// <summary>
    /// First continuation after the database step: calls the central deactivation with the old
    /// activation key, the user name and the old Windows user name, then passes the resulting flags
    /// on to UidUpdateThenCheck.
    /// </summary>
    [Serializable]
    internal sealed class DeactivateLicenseStep : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<bool, bool>>>
    {
        public userData UserData;

        /// <summary>
        /// The same cell instance is given to EntitiesDeactivation, and its contents are read only
        /// when Invoke runs, so whatever the database step stored there by then is what gets sent.
        /// </summary>
        public FSharpRef<string> windowsUsernameOld;

        public FSharpRef<string> activationKeyOld;

        [DebuggerNonUserCode]
        internal DeactivateLicenseStep(userData UserData, FSharpRef<string> windowsUsernameOld, FSharpRef<string> activationKeyOld)
        {
            this.UserData = UserData;
            this.windowsUsernameOld = windowsUsernameOld;
            this.activationKeyOld = activationKeyOld;
        }

        public override FSharpAsync<Tuple<bool, bool>> Invoke(Microsoft.FSharp.Core.Unit _arg2)
        {
            // Each argument is wrapped in Some, so the server call receives a value for every
            // field even if a cell was never updated from its initial value.
            FSharpAsync<Tuple<bool, bool>> awaitbl = activation.disattivaLicenzaServerCentrale(FSharpOption<string>.Some(this.activationKeyOld.contents), FSharpOption<string>.Some(this.UserData.udUserName), FSharpOption<string>.Some(this.windowsUsernameOld.contents));
            FSharpFunc<Tuple<bool, bool>, FSharpAsync<Tuple<bool, bool>>> binder = new UidUpdateThenCheck(this.UserData);
            return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new AsyncBindFlags(awaitbl, binder));
        }
    }
    /// <summary>
    /// Bind step that turns the unit-valued database step into the flag pair by running
    /// DeactivateLicenseStep after it completes.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindDeactivateToFlags : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<bool, bool>>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindDeactivateToFlags(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<bool, bool>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
        {
            return AsyncPrimitives.Bind<Tuple<bool, bool>, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }
    /// <summary>
    /// Entry point of the deactivation chain; one shared Instance is enough because it holds no
    /// state, and every Invoke creates fresh cells, so separate runs never share them.
    /// </summary>
    [Serializable]
    internal sealed class GetUidAndDeactivate : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<bool, bool>>>
    {
        internal static readonly activation.GetUidAndDeactivate Instance = new activation.GetUidAndDeactivate();

        [DebuggerNonUserCode]
        internal GetUidAndDeactivate()
        {
        }

        public override FSharpAsync<Tuple<bool, bool>> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // The user data is read once here and reused by every later step, including the final
            // updateUidFromDb call.
            userData uid = Misc.getUid();
            // The same two cells go to EntitiesDeactivation and to DeactivateLicenseStep, and the
            // bind below guarantees the database step completes before the server step reads them.
            FSharpRef<string> windowsUsernameOld = new FSharpRef<string>("");
            FSharpRef<string> activationKeyOld = new FSharpRef<string>("");
            FSharpAsync<Microsoft.FSharp.Core.Unit> awaitbl = sqlServerInterop.ccr_toDel<Microsoft.FSharp.Core.Unit>(new EntitiesDeactivation(uid, windowsUsernameOld, activationKeyOld));
            FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<bool, bool>>> binder = new DeactivateLicenseStep(uid, windowsUsernameOld, activationKeyOld);
            return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new AsyncBindDeactivateToFlags(awaitbl, binder));
        }
    }
    /// <summary>
    /// Completes ctxt at once with the activationResult given at construction, with no awaiting.
    /// </summary>
    [Serializable]
    internal sealed class ActivationResultReturn : FSharpFunc<AsyncActivation<activationResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public activationResult value;

        [DebuggerNonUserCode]
        internal ActivationResultReturn(activationResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<activationResult> ctxt)
        {
            return AsyncActivation<activationResult>.Success(ctxt, this.value);
        }
    }
    /// <summary>
    /// Stateless immediate false result, shared through Instance; ParseActivationResponse returns
    /// it when the response does not split into exactly six fields.
    /// </summary>
    [Serializable]
    internal sealed class ReturnFalseAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        internal static readonly activation.ReturnFalseAsync Instance = new activation.ReturnFalseAsync();

        [DebuggerNonUserCode]
        internal ReturnFalseAsync()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, false);
        }
    }
    /// <summary>
    /// Completes with the bool it was built with; CheckHardwareFingerprint uses it to return the
    /// outcome of its comparisons.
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
            return AsyncActivation<bool>.Success(ctxt, this.value);
        }
    }
    /// <summary>
    /// Compares the decoded response fields with caller-supplied and local values and with the
    /// freshly computed fingerprint; the result is true only when all six comparisons match.
    /// </summary>
    [Serializable]
    internal sealed class CheckHardwareFingerprint : FSharpFunc<string, FSharpAsync<bool>>
    {
        public licenseData LicenseData;

        /// <summary>
        /// Caller-supplied license type that must equal licensetype parsed from the response.
        /// </summary>
        public int licComprata;

        /// <summary>
        /// serialScrambled comes from the caller and ScrambledSerial from the response; the two
        /// must be equal.
        /// </summary>
        public string serialScrambled;

        public string ScrambledSerial;

        public string SerialNumber;

        public string machineN;

        public string winusern;

        /// <summary>
        /// Fingerprint field from the response, compared with the value from FingerPrint.ValueSha
        /// only after every other field has matched.
        /// </summary>
        public string hwFingerp;

        public int licensetype;

        [DebuggerNonUserCode]
        internal CheckHardwareFingerprint(licenseData LicenseData, int licComprata, string serialScrambled, string ScrambledSerial, string SerialNumber, string machineN, string winusern, string hwFingerp, int licensetype)
        {
            this.LicenseData = LicenseData;
            this.licComprata = licComprata;
            this.serialScrambled = serialScrambled;
            this.ScrambledSerial = ScrambledSerial;
            this.SerialNumber = SerialNumber;
            this.machineN = machineN;
            this.winusern = winusern;
            this.hwFingerp = hwFingerp;
            this.licensetype = licensetype;
        }

        public override FSharpAsync<bool> Invoke(string fingerpr)
        {
            bool b;
            // The static string.Equals is ordinal and case-sensitive, and two nulls count as
            // equal. Example: if Environment.UserName is "Admin" and the response holds "admin",
            // the condition fails, b becomes false and the fingerprint is never compared.
            if (string.Equals(this.ScrambledSerial, this.serialScrambled) &&
                string.Equals(this.SerialNumber, this.LicenseData.ldSerial) &&
                string.Equals(this.machineN, Environment.MachineName) &&
                string.Equals(this.winusern, Environment.UserName) &&
                this.licensetype == this.licComprata)
            {
                b = string.Equals(this.hwFingerp, fingerpr);
            }
            else
            {
                b = false;
            }

            bool flag = b;

            return AsyncPrimitives.MakeAsync<bool>(new ReturnBoolAsync(flag));
        }
    }
    /// <summary>
    /// Bind step that waits for the computed fingerprint string and passes it to
    /// CheckHardwareFingerprint.
    /// </summary>
    [Serializable]
    internal sealed class AwaitFingerprintCheck : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<string> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpAsync<bool>> binder;

        [DebuggerNonUserCode]
        internal AwaitFingerprintCheck(FSharpAsync<string> computation, FSharpFunc<string, FSharpAsync<bool>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncPrimitives.Bind<bool, string>(ctxt, this.computation, this.binder);
        }
    }
    /// <summary>
    /// Decodes an activation response and validates it against this machine, yielding false for a
    /// response with the wrong number of fields.
    /// </summary>
    [Serializable]
    internal sealed class ParseActivationResponse : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<bool>>
    {
        public licenseData LicenseData;

        public int licComprata;

        public string serialScrambled;

        /// <summary>
        /// Response as entered, still scrambled; it is unscrambled only when Invoke runs.
        /// </summary>
        public string activationResponseScr;

        [DebuggerNonUserCode]
        internal ParseActivationResponse(licenseData LicenseData, int licComprata, string serialScrambled, string activationResponseScr)
        {
            this.LicenseData = LicenseData;
            this.licComprata = licComprata;
            this.serialScrambled = serialScrambled;
            this.activationResponseScr = activationResponseScr;
        }

        public override FSharpAsync<bool> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // Fields are separated by '§'. Example: "a§b§c§d§e§1" yields six parts and continues,
            // while the same text with a trailing '§' yields an empty seventh part and fails the
            // check below.
            string[] ssValues = TaggerLibCSharp.scr3.unscramble3(this.activationResponseScr).Split(new char[]{ '§'});

            // Any count other than six returns false without computing the fingerprint.
            if (ssValues.Length != 6)
            {
                return AsyncPrimitives.MakeAsync<bool>(activation.ReturnFalseAsync.Instance);
            }
            string Ld_SerScr = ssValues[0];
            string Ld_Ser = ssValues[1];
            string MachineN = ssValues[2];
            string Winusern = ssValues[3];
            string HwFingerp = ssValues[4];
            // int.Parse throws FormatException when the sixth field is not an integer, so such a
            // response ends the workflow with an exception rather than false.
            int licensetype = int.Parse(ssValues[5]);
            // AwaitTask turns the fingerprint task into an async, so the comparison runs after the
            // task completes instead of blocking.
            FSharpAsync<string> awaitbl = FSharpAsync.AwaitTask<string>(TaggerLibCSharp.FingerPrint.ValueSha());
            // Argument order matters: the response's scrambled serial and serial fill
            // ScrambledSerial and SerialNumber, while the caller's values stay in serialScrambled
            // and LicenseData.
            FSharpFunc<string, FSharpAsync<bool>> binder = new CheckHardwareFingerprint(this.LicenseData, this.licComprata, this.serialScrambled, Ld_SerScr, Ld_Ser, MachineN, Winusern, HwFingerp, licensetype);
            return AsyncPrimitives.MakeAsync<bool>(new AwaitFingerprintCheck(awaitbl, binder));
        }
    }

    /// <summary>
    /// Writes the entered response for the current user and this machine through writeAcResponse,
    /// then completes with unit.
    /// </summary>
    [Serializable]
    internal sealed class WriteAcResponseToDb : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public userData uid;

        public string responseInserita;

        public Db.tabblesEntities Database;

        [DebuggerNonUserCode]
        internal WriteAcResponseToDb(userData uid, string responseInserita, Db.tabblesEntities Database)
        {
            this.uid = uid;
            this.responseInserita = responseInserita;
            this.Database = Database;
        }

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // scrPassed starts as null and is passed by ref, so writeAcResponse can assign it.
            Nullable<int> scrPassed = new Nullable<int>();

            // The call runs synchronously inside the async body and passes this machine's name
            // along with the user's credentials and the response.
            int activationSucceded = Database.writeAcResponse(uid.udUserName, uid.udPassword, ref scrPassed, System.Environment.MachineName, responseInserita);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }
    /// <summary>
    /// Receives the database context supplied through ccr_toDel and wraps the write in Delay, so
    /// writeAcResponse runs only when the resulting async is executed, not when this function is
    /// applied.
    /// </summary>
    [Serializable]
    internal sealed class DelayedWriteAcResponse : FSharpFunc<Db.tabblesEntities, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public userData uid;

        public string responseInserita;

        [DebuggerNonUserCode]
        internal DelayedWriteAcResponse(userData uid, string responseInserita)
        {
            this.uid = uid;
            this.responseInserita = responseInserita;
        }

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Db.tabblesEntities dd)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new WriteAcResponseToDb(this.uid, this.responseInserita, dd));
        }
    }
    /// <summary>
    /// Stateless continuation that ignores its unit input and completes with unit.
    /// </summary>
    [Serializable]
    internal sealed class ReturnEmptyAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        internal static readonly activation.ReturnEmptyAsync Instance = new activation.ReturnEmptyAsync();

        [DebuggerNonUserCode]
        internal ReturnEmptyAsync()
        {
        }

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg2)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }
    /// <summary>
    /// Sequences two unit-valued asyncs; SaveAcResponseAsync uses it to run ReturnEmptyAsync after
    /// the database write.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindUnit : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindUnit(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }
    /// <summary>
    /// Saves an entered activation response: runs the write through ccr_toDel, then finishes with
    /// unit via ReturnEmptyAsync, so callers learn only that it completed.
    /// </summary>
    [Serializable]
    internal sealed class SaveAcResponseAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public userData uid;

        public string responseInserita;

        [DebuggerNonUserCode]
        internal SaveAcResponseAsync(userData uid, string responseInserita)
        {
            this.uid = uid;
            this.responseInserita = responseInserita;
        }

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            FSharpAsync<Microsoft.FSharp.Core.Unit> awaitbl = sqlServerInterop.ccr_toDel<Microsoft.FSharp.Core.Unit>(new DelayedWriteAcResponse(this.uid, this.responseInserita));
            FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> arg = activation.ReturnEmptyAsync.Instance;
            FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn> code = new AsyncBindUnit(awaitbl, arg);
            return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(code);
        }
    }
    /// <summary>
    /// Completes ctxt immediately with its own stored activationResult, the same way
    /// ActivationResultReturn does.
    /// </summary>
    [Serializable]
    internal sealed class ActivationResultReturn2 : FSharpFunc<AsyncActivation<activationResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public activationResult value;

        [DebuggerNonUserCode]
        internal ActivationResultReturn2(activationResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<activationResult> ctxt)
        {
            return AsyncActivation<activationResult>.Success(ctxt, this.value);
        }
    }
    /// <summary>
    /// Completes ctxt immediately with the activationResult fixed at construction.
    /// </summary>
    [Serializable]
    internal sealed class ActivationResultReturn3 : FSharpFunc<AsyncActivation<activationResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public activationResult value;

        [DebuggerNonUserCode]
        internal ActivationResultReturn3(activationResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<activationResult> ctxt)
        {
            return AsyncActivation<activationResult>.Success(ctxt, this.value);
        }
    }
    [Serializable]
    internal sealed class ActivationResultReturn4 : FSharpFunc<AsyncActivation<activationResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public activationResult value;

        [DebuggerNonUserCode]
        internal ActivationResultReturn4(activationResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<activationResult> ctxt)
        {
            return AsyncActivation<activationResult>.Success(ctxt, this.value);
        }
    }
    /// <summary>
    /// Completes ctxt immediately with the activationResult fixed at construction; there is no
    /// branching or awaiting.
    /// </summary>
    [Serializable]
    internal sealed class ActivationResultReturn5 : FSharpFunc<AsyncActivation<activationResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public activationResult value;

        [DebuggerNonUserCode]
        internal ActivationResultReturn5(activationResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<activationResult> ctxt)
        {
            return AsyncActivation<activationResult>.Success(ctxt, this.value);
        }
    }
    [Serializable]
    internal sealed class ActivationResultReturn6 : FSharpFunc<AsyncActivation<activationResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public activationResult value;

        [DebuggerNonUserCode]
        internal ActivationResultReturn6(activationResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<activationResult> ctxt)
        {
            return AsyncActivation<activationResult>.Success(ctxt, this.value);
        }
    }
    /// <summary>
    /// Completes ctxt immediately with the activationResult fixed at construction.
    /// </summary>
    [Serializable]
    internal sealed class ActivationResultReturn7 : FSharpFunc<AsyncActivation<activationResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public activationResult value;

        [DebuggerNonUserCode]
        internal ActivationResultReturn7(activationResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<activationResult> ctxt)
        {
            return AsyncActivation<activationResult>.Success(ctxt, this.value);
        }
    }
    [Serializable]
    internal sealed class ActivationResultReturn8 : FSharpFunc<AsyncActivation<activationResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public activationResult value;

        [DebuggerNonUserCode]
        internal ActivationResultReturn8(activationResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<activationResult> ctxt)
        {
            return AsyncActivation<activationResult>.Success(ctxt, this.value);
        }
    }
    [Serializable]
    internal sealed partial class ActivationResultReturn9 : FSharpFunc<AsyncActivation<activationResult>, AsyncReturn>
    {
        /// <summary>
        /// Stored activationResult, the same kind of field every other ActivationResultReturn class
        /// completes ctxt with unchanged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public activationResult value;
    }

}
