/*
 * Declares the result unions the database module hands to its callers, and the job steps behind
 * many of its functions. Most result types are tagged classes: cases without data are shared
 * instances with a fixed Tag, and cases with data are nested subclasses built through New
 * factories. Each job step is an FSharpFunc subclass that holds its inputs as fields. Its Invoke
 * builds a parameter list with parIn, parOut and the table builders, sends it through procOfUser,
 * procAsUser or withEntities, and maps the output parameters and tables onto a result case.
 * Tagging, untagging, rules, moves and suggestions chain such steps with bindAsync and the F#
 * async builder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

/// <summary>
/// The result types of dbFunctionsWithTransactions that its callers use and no other file holds,
/// and the steps of its jobs that no file holds.
/// </summary>
public static partial class dbFunctionsWithTransactions
{
    /// <summary>
    /// Whether an item belongs under a tabble: CiaYes or CiaNo.
    /// </summary>
    public sealed class AsyncPayload
    {
        /// <summary>
        /// Tag 0 is CiaYes and tag 1 is CiaNo. The constructor is internal, so code outside the
        /// assembly has only these two instances.
        /// </summary>
        internal AsyncPayload(int tag) { Tag = tag; }
        public int Tag { get; }
        public static AsyncPayload CiaYes { get; } = new AsyncPayload(0);
        public static AsyncPayload CiaNo { get; } = new AsyncPayload(1);
    }

    /// <summary>
    /// Outcome of tagging items: the items tagged and the tags that already stood in the
    /// database, or the reason nothing was tagged.
    /// </summary>
    public class tagResult
    {
        /// <summary>
        /// Case numbers: 0 Tagged, 1 TagWithoutPermission, 2 no permission to tag files, 3
        /// forbidden drive, 4 path too long, 5 web address too long. Cases without data are shared
        /// instances, so the Is properties test Tag alone.
        /// </summary>
        internal tagResult(int tag) { Tag = tag; }
        public int Tag { get; }
        public static tagResult NewTagged(FSharpList<Tabbles_decl.ctInDbFormat> ctsWhichIncreasedTheirTags, FSharpList<Tabbles_decl.phTag> tagsThatExistedInDb) => new Tagged(ctsWhichIncreasedTheirTags, tagsThatExistedInDb);
        public static tagResult NewNotTagged_TagWithoutPermission(string item) => new NotTagged_TagWithoutPermission(item);
        /// <summary>
        /// This is the shared instance for error 1 of tagCtsWithoutDescendants, and
        /// TagCtsWithoutDescendantsWorkflow returns this very instance.
        /// </summary>
        public static tagResult NotTagged_YouDontHavePermissionToTagFiles { get; } = new tagResult(2);
        public bool IsNotTagged_YouDontHavePermissionToTagFiles => Tag == 2;
        public static tagResult NotTagged_DriveForbidden { get; } = new tagResult(3);
        public static tagResult NewNotTagged_filePathTooLongForDb(string item) => new NotTagged_filePathTooLongForDb(item);
        public static tagResult NotTagged_urlTooLong { get; } = new tagResult(5);
        public bool IsNotTagged_urlTooLong => Tag == 5;

        /// <summary>
        /// Constants to switch on Tag with. Tag 2 is told apart through
        /// IsNotTagged_YouDontHavePermissionToTagFiles.
        /// </summary>
        public static class Tags
        {
            public const int Tagged = 0;
            public const int NotTagged_TagWithoutPermission = 1;
            public const int NotTagged_DriveForbidden = 3;
            public const int NotTagged_filePathTooLongForDb = 4;
            public const int NotTagged_urlTooLong = 5;
        }

        /// <summary>
        /// The second list holds tags only: ContAfterTagCtsComputation passes the existing tabbles
        /// through tagsOfTabbles before building this case.
        /// </summary>
        public sealed class Tagged : tagResult
        {
            internal readonly FSharpList<Tabbles_decl.ctInDbFormat> _ctsWhichIncreasedTheirTags;
            internal readonly FSharpList<Tabbles_decl.phTag> _tagsThatExistedInDb;

            internal Tagged(FSharpList<Tabbles_decl.ctInDbFormat> ctsWhichIncreasedTheirTags, FSharpList<Tabbles_decl.phTag> tagsThatExistedInDb) : base(0)
            {
                this._ctsWhichIncreasedTheirTags = ctsWhichIncreasedTheirTags;
                this._tagsThatExistedInDb = tagsThatExistedInDb;
            }

            public FSharpList<Tabbles_decl.ctInDbFormat> ctsWhichIncreasedTheirTags => _ctsWhichIncreasedTheirTags;
            public FSharpList<Tabbles_decl.phTag> tagsThatExistedInDb => _tagsThatExistedInDb;
        }

        public sealed class NotTagged_TagWithoutPermission : tagResult
        {
            internal readonly string item;

            internal NotTagged_TagWithoutPermission(string item) : base(1)
            {
                this.item = item;
            }

            public string Item => item;
        }

        public sealed class NotTagged_filePathTooLongForDb : tagResult
        {
            internal readonly string item;

            internal NotTagged_filePathTooLongForDb(string item) : base(4)
            {
                this.item = item;
            }
        }
    }

    /// <summary>
    /// Outcome of tagging a mail for the mail client.
    /// </summary>
    public sealed class tagEmailResult
    {
        /// <summary>
        /// Case numbers 0 to 2. All three cases are shared instances, so results compare by
        /// reference or by Tag.
        /// </summary>
        internal tagEmailResult(int tag) { Tag = tag; }
        public int Tag { get; }
        public static tagEmailResult ETagged { get; } = new tagEmailResult(0);
        public static tagEmailResult ENotTagged_youDontHavePermissionToTag { get; } = new tagEmailResult(1);
        public static tagEmailResult ENotTagged_filePathTooLongForDb { get; } = new tagEmailResult(2);
    }

    /// <summary>
    /// Outcome of removing tags from items.
    /// </summary>
    public abstract class untagResultSingleFile : FsStructural<untagResultSingleFile>
    {
        /// <summary>
        /// The tag goes to FsStructural, whose equality and ordering all three cases share: 0 UrOk,
        /// 1 UrNoPermission, 2 the general refusal.
        /// </summary>
        internal untagResultSingleFile(int tag) : base(tag) { }
        public static untagResultSingleFile NewUrOk(FSharpList<Tabbles_decl.ctInDbFormat> item) => new UrOk(item);
        public static untagResultSingleFile NewUrNoPermission(string tagForWhichYouDontHavePermission) => new UrNoPermission(tagForWhichYouDontHavePermission);
        /// <summary>
        /// Both case tests go by type, not by tag.
        /// </summary>
        public bool IsUrNoPermission => this is UrNoPermission;
        public static untagResultSingleFile UrNoPermissionToUntagInGeneral { get; } = new _UrNoPermissionToUntagInGeneral();
        public bool IsUrNoPermissionToUntagInGeneral => this is _UrNoPermissionToUntagInGeneral;

        /// <summary>
        /// Item lists the items whose tags decreased, as the untag procedure reported them.
        /// </summary>
        public sealed class UrOk : untagResultSingleFile
        {
            internal UrOk(FSharpList<Tabbles_decl.ctInDbFormat> item) : base(0)
            {
                Item = item;
            }

            public FSharpList<Tabbles_decl.ctInDbFormat> Item { get; }
        }

        public sealed class UrNoPermission : untagResultSingleFile
        {
            internal readonly string _tagForWhichYouDontHavePermission;

            internal UrNoPermission(string tagForWhichYouDontHavePermission) : base(1)
            {
                this._tagForWhichYouDontHavePermission = tagForWhichYouDontHavePermission;
            }

            public string tagForWhichYouDontHavePermission => _tagForWhichYouDontHavePermission;
        }

        /// <summary>
        /// The type is internal, so callers reach this case only through the
        /// UrNoPermissionToUntagInGeneral instance and its Is property.
        /// </summary>
        internal sealed class _UrNoPermissionToUntagInGeneral : untagResultSingleFile
        {
            internal _UrNoPermissionToUntagInGeneral() : base(2) { }
        }
    }

    /// <summary>
    /// Outcome of applying one rule to one file.
    /// </summary>
    public class applySingleRuleToSingleFileRes
    {
        /// <summary>
        /// Case numbers: 0 aborted, 1 a tag without permission, 2 no permission to tag, 3 forbidden
        /// drive, 4 path too long, 5 rule does not apply, 7 popup needed, 8 applied without popup.
        /// </summary>
        internal applySingleRuleToSingleFileRes(int tag) { Tag = tag; }
        public int Tag { get; }
        public static applySingleRuleToSingleFileRes AsrAborted { get; } = new applySingleRuleToSingleFileRes(0);
        public static applySingleRuleToSingleFileRes NewAsrRuleNotAppliedPermission(string item) => new AsrRuleNotAppliedPermission(item);
        public static applySingleRuleToSingleFileRes AsrRuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral { get; } = new applySingleRuleToSingleFileRes(2);
        public bool IsAsrRuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral => Tag == 2;
        public static applySingleRuleToSingleFileRes AsrRuleNotAppliedBecauseTaggingFromForbiddenDrive { get; } = new applySingleRuleToSingleFileRes(3);
        public bool IsAsrRuleNotAppliedBecauseTaggingFromForbiddenDrive => Tag == 3;
        public static applySingleRuleToSingleFileRes NewAsrRuleNotAppliedPathTooLongForDb(string item) => new AsrRuleNotAppliedPathTooLongForDb(item);
        public static applySingleRuleToSingleFileRes AsrRuleDoesNotApply { get; } = new applySingleRuleToSingleFileRes(5);
        public bool IsAsrRuleApplied => Tag == 6;
        public static applySingleRuleToSingleFileRes NewAsrRulePopupNeeded(Tabbles_decl.appliedRuleGrouped item) => new AsrRulePopupNeeded(item);
        public static applySingleRuleToSingleFileRes NewAsrRuleAppliedNoPopup(Tabbles_decl.appliedRuleGrouped item) => new AsrRuleAppliedNoPopup(item);
        public bool IsAsrRuleAppliedNoPopup => this is AsrRuleAppliedNoPopup;

        /// <summary>
        /// combineRuleResults passes Item on unchanged to Aar2RuleNotAppliedPermission.
        /// </summary>
        public sealed class AsrRuleNotAppliedPermission : applySingleRuleToSingleFileRes
        {
            internal AsrRuleNotAppliedPermission(string item) : base(1)
            {
                Item = item;
            }

            public string Item { get; }
        }

        /// <summary>
        /// combineRuleResults passes Item on unchanged to Aar2RuleNotAppliedPathTooLongForDb.
        /// </summary>
        public sealed class AsrRuleNotAppliedPathTooLongForDb : applySingleRuleToSingleFileRes
        {
            internal AsrRuleNotAppliedPathTooLongForDb(string item) : base(4)
            {
                Item = item;
            }

            public string Item { get; }
        }

        /// <summary>
        /// Item holds the file and the rule's tags that now stand on it. combineRuleResults merges
        /// the tags of all such cases into one popup for the file.
        /// </summary>
        public sealed class AsrRulePopupNeeded : applySingleRuleToSingleFileRes
        {
            internal AsrRulePopupNeeded(Tabbles_decl.appliedRuleGrouped item) : base(7)
            {
                Item = item;
            }

            public Tabbles_decl.appliedRuleGrouped Item { get; }
        }

        /// <summary>
        /// Tag 8. combineRuleResults finds it by type through IsAsrRuleAppliedNoPopup.
        /// </summary>
        public sealed class AsrRuleAppliedNoPopup : applySingleRuleToSingleFileRes
        {
            internal AsrRuleAppliedNoPopup(Tabbles_decl.appliedRuleGrouped item) : base(8) { }
        }
    }

    /// <summary>
    /// Outcome of applying all the rules to one file.
    /// </summary>
    public class applyAllRulesToSingleFileRes
    {
        /// <summary>
        /// Case numbers 0 to 7 follow the order of the members below, and combineRuleResults
        /// chooses among them by priority.
        /// </summary>
        internal applyAllRulesToSingleFileRes(int tag) { Tag = tag; }
        public int Tag { get; }
        public static applyAllRulesToSingleFileRes Aar2NoRuleApplied { get; } = new applyAllRulesToSingleFileRes(0);
        public static applyAllRulesToSingleFileRes Aar2RulesApplied { get; } = new applyAllRulesToSingleFileRes(1);
        public static applyAllRulesToSingleFileRes NewAar2RulePopupNeeded(Tabbles_decl.appliedRuleGrouped item) => new Aar2RulePopupNeeded(item);
        public static applyAllRulesToSingleFileRes Aar2Aborted { get; } = new applyAllRulesToSingleFileRes(3);
        public static applyAllRulesToSingleFileRes NewAar2RuleNotAppliedPermission(string item) => new Aar2RuleNotAppliedPermission(item);
        public static applyAllRulesToSingleFileRes Aar2RuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral { get; } = new applyAllRulesToSingleFileRes(5);
        public static applyAllRulesToSingleFileRes Aar2RuleNotAppliedBecauseTaggingFromForbiddenDrive { get; } = new applyAllRulesToSingleFileRes(6);
        public static applyAllRulesToSingleFileRes NewAar2RuleNotAppliedPathTooLongForDb(string item) => new Aar2RuleNotAppliedPathTooLongForDb(item);

        /// <summary>
        /// item is the file paired with the tags of every rule that wanted a popup.
        /// </summary>
        public sealed class Aar2RulePopupNeeded : applyAllRulesToSingleFileRes
        {
            internal readonly Tabbles_decl.appliedRuleGrouped item;

            internal Aar2RulePopupNeeded(Tabbles_decl.appliedRuleGrouped item) : base(2)
            {
                this.item = item;
            }
        }

        public sealed class Aar2RuleNotAppliedPermission : applyAllRulesToSingleFileRes
        {
            internal readonly string item;

            internal Aar2RuleNotAppliedPermission(string item) : base(4)
            {
                this.item = item;
            }
        }

        public sealed class Aar2RuleNotAppliedPathTooLongForDb : applyAllRulesToSingleFileRes
        {
            internal Aar2RuleNotAppliedPathTooLongForDb(string item) : base(7) { }
        }
    }

    /// <summary>
    /// The result of a login: the program's mode, the user's id, user name and password.
    /// </summary>
    public sealed class showWndLoginResult
    {
        public string UserName { get; }
        public string Password { get; }

        /// <summary>
        /// HandleWebApiResult builds this from the web login answer and the name and password as
        /// typed.
        /// </summary>
        public showWndLoginResult(Tabbles_decl.tabblesMode mode, int userId, string UserName, string Password)
        {
            this.UserName = UserName;
            this.Password = Password;
        }
    }

    /// <summary>
    /// Outcome of checking a user name and password against the database.
    /// </summary>
    public class authResult
    {
        /// <summary>
        /// Case numbers: 0 AuthOk, 1 ArUserNotFound, 3 and 4 the two shared error instances below.
        /// </summary>
        internal authResult(int tag) { Tag = tag; }
        public int Tag { get; }
        public static authResult NewAuthOk(showWndLoginResult item) => new AuthOk(item);
        public static authResult NewArUserNotFound(string userEmail) => new ArUserNotFound(userEmail);
        public static authResult ArTryingToConnectToTabbles3Db { get; } = new authResult(3);
        public static authResult ArErrorOverflowExceptionLocalDb { get; } = new authResult(4);
        public bool IsArErrorOverflowExceptionLocalDb => Tag == 4;

        /// <summary>
        /// Constants to switch on Tag with. The number of a wrong password is named here: 2.
        /// </summary>
        public static class Tags
        {
            public const int AuthOk = 0;
            public const int ArUserNotFound = 1;
            public const int ArWrongPassword = 2;
        }

        public sealed class AuthOk : authResult
        {
            internal readonly showWndLoginResult item;

            internal AuthOk(showWndLoginResult item) : base(0)
            {
                this.item = item;
            }

            public showWndLoginResult Item => item;
        }

        /// <summary>
        /// _userEmail keeps the name that was tried. HandleWebApiResult passes the name typed at
        /// login.
        /// </summary>
        public sealed class ArUserNotFound : authResult
        {
            internal readonly string _userEmail;

            internal ArUserNotFound(string userEmail) : base(1)
            {
                this._userEmail = userEmail;
            }
        }
    }

    /// <summary>
    /// What a successful batch change of users hands back: the activation key that was
    /// replaced, if any, and the Windows user name of the user who lost it.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class rsudOk
    {
        /// <summary>
        /// CompilationMapping marks the class as an F# record, with adcz as field 0 and adda as
        /// field 1, so F# code can build it and match on it as a record.
        /// </summary>
        internal FSharpOption<string> _adcz;
        internal FSharpOption<string> _adda;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpOption<string> adcz => _adcz;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<string> adda => _adda;

        public rsudOk(FSharpOption<string> adcz, FSharpOption<string> adda)
        {
            _adcz = adcz;
            _adda = adda;
        }
    }

    /// <summary>
    /// Outcome of changing the data of several users at once.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.SumType)]
    public class resultSetUserDataInBatch : FsStructural<resultSetUserDataInBatch>
    {
        /// <summary>
        /// The UnionCase numbers in the attributes equal the tags given here, so F# matching and
        /// Tag agree: 0 ok, 1 not supervisor, 2 a user outside the organisation, 3 not admin of a
        /// group, 4 activation key already in use, 5 key authentication error.
        /// </summary>
        internal resultSetUserDataInBatch(int tag) : base(tag) { }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static resultSetUserDataInBatch NewRsudOk(rsudOk item) => new RsudOk(item);

        public bool IsRsudOk => this is RsudOk;
        public static resultSetUserDataInBatch RsudYouAreNotSupervisor { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get; } = new resultSetUserDataInBatch(1);
        public static resultSetUserDataInBatch RsudSomeUserIsNotInYourOrganiz { [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get; } = new resultSetUserDataInBatch(2);
        public static resultSetUserDataInBatch RsudYouAreNotAdminOfSomeGroup { [CompilationMapping(SourceConstructFlags.UnionCase, 3)] get; } = new resultSetUserDataInBatch(3);

        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static resultSetUserDataInBatch NewRsudActivationKeyAlreadyUsedByAnotherTabblesUser(string item) => new RsudActivationKeyAlreadyUsedByAnotherTabblesUser(item);

        public static resultSetUserDataInBatch RsudActivationKeyErrorAuthentication { [CompilationMapping(SourceConstructFlags.UnionCase, 5)] get; } = new resultSetUserDataInBatch(5);

        /// <summary>
        /// Field 0 of union case 0 in F# terms; it wraps the rsudOk record.
        /// </summary>
        public sealed class RsudOk : resultSetUserDataInBatch
        {
            internal readonly rsudOk item;

            internal RsudOk(rsudOk item) : base(0)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public rsudOk Item => item;
        }

        /// <summary>
        /// Case 4 carries one string, marked as its field 0.
        /// </summary>
        public sealed class RsudActivationKeyAlreadyUsedByAnotherTabblesUser : resultSetUserDataInBatch
        {
            internal readonly string item;

            internal RsudActivationKeyAlreadyUsedByAnotherTabblesUser(string item) : base(4)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            public string Item => item;
        }
    }

    /// <summary>
    /// Outcome of releasing the licences of several users.
    /// </summary>
    public class resultDeactivateForUsers
    {
        /// <summary>
        /// Case numbers 0 to 2. Only RdfOk is a subclass; the two refusals are shared instances.
        /// </summary>
        internal resultDeactivateForUsers(int tag) { Tag = tag; }
        public int Tag { get; }
        public static resultDeactivateForUsers NewRdfOk(FSharpList<sqlServerInterop.winusernameNameAndActKey> item) => new RdfOk(item);
        public static resultDeactivateForUsers RdfYouAreNotSupervisor { get; } = new resultDeactivateForUsers(1);
        public static resultDeactivateForUsers RdfSomeUserIsNotInYourOrganiz { get; } = new resultDeactivateForUsers(2);

        public sealed class RdfOk : resultDeactivateForUsers
        {
            internal RdfOk(FSharpList<sqlServerInterop.winusernameNameAndActKey> item) : base(0) { }
        }
    }

    /// <summary>
    /// The users, groups and memberships a supervisor may edit, or why there are none.
    /// </summary>
    public abstract class resultGetUserInfoForSupervisor
    {
        public static resultGetUserInfoForSupervisor NewRguOk(sqlServerInterop.usersInfoForSupervisor item) => new RguOk(item);
        public static resultGetUserInfoForSupervisor RguFailNoOrganization { get; } = new _RguFailNoOrganization();

        public sealed class RguOk : resultGetUserInfoForSupervisor
        {
            internal readonly sqlServerInterop.usersInfoForSupervisor item;

            internal RguOk(sqlServerInterop.usersInfoForSupervisor item)
            {
                this.item = item;
            }
        }

        internal sealed class _RguFailNoOrganization : resultGetUserInfoForSupervisor { }
    }

    /// <summary>
    /// Outcome of giving a tabble one more parent tag.
    /// </summary>
    public sealed class addParentResult
    {
        internal addParentResult(int tag) { Tag = tag; }
        public int Tag { get; }
        public static addParentResult AddParentOk { get; } = new addParentResult(0);
        public static addParentResult ChildDoesNotExist { get; } = new addParentResult(1);
        public static addParentResult ParentDoesNotExist { get; } = new addParentResult(2);
        public static addParentResult CannotMoveSharedTags { get; } = new addParentResult(3);

        /// <summary>
        /// AddParentResultHandler2 switches on these constants.
        /// </summary>
        public static class Tags
        {
            public const int AddParentOk = 0;
            public const int ChildDoesNotExist = 1;
            public const int ParentDoesNotExist = 2;
            public const int CannotMoveSharedTags = 3;
        }

        /// <summary>
        /// Indexes the names by Tag, so Tag 2 prints ParentDoesNotExist. The array order must
        /// follow the tag numbers.
        /// </summary>
        public override string ToString() => new[] { "AddParentOk", "ChildDoesNotExist", "ParentDoesNotExist", "CannotMoveSharedTags" }[Tag];
    }

    /// <summary>
    /// Outcome of taking a tabble out of its parent tags.
    /// </summary>
    public sealed class removeParentsResult
    {
        internal removeParentsResult(int tag) { Tag = tag; }
        public int Tag { get; }
        public static removeParentsResult RemoveParentsOk { get; } = new removeParentsResult(0);
        public static removeParentsResult RemoveParentsCannotMoveSharedTags { get; } = new removeParentsResult(1);
    }

    /// <summary>
    /// A tabble that was moved or copied, whether it was added under the new parent and taken
    /// out of the old ones, and the parents it lost.
    /// </summary>
    public sealed class tabbleMovedInfo
    {
        public Tabbles_decl.phTabble tmiTabble { get; }

        /// <summary>
        /// For a copy, AddParentResultHandler2 builds it with added true, removed false and no lost
        /// parents.
        /// </summary>
        public tabbleMovedInfo(Tabbles_decl.phTabble tmiTabble, bool tmiAddedToParent, bool tmiRemovedFromParents, FSharpList<Tabbles_decl.phTabble> tmiLostParents)
        {
            this.tmiTabble = tmiTabble;
        }
    }

    /// <summary>
    /// Outcome of moving or copying a tabble under another tag.
    /// </summary>
    public class moveOrCopyTabblesResult
    {
        /// <summary>
        /// Case numbers: 0 moved, 1 child gone, 2 parent gone, 3 shared tags.
        /// AddParentResultHandler2 maps addParentResult tags 1 to 3 onto the same numbers.
        /// </summary>
        internal moveOrCopyTabblesResult(int tag) { Tag = tag; }
        public int Tag { get; }
        public static moveOrCopyTabblesResult NewMocrTabbleMoved(tabbleMovedInfo item) => new MocrTabbleMoved(item);
        public static moveOrCopyTabblesResult MocrChildDoesNotExistAnymore { get; } = new moveOrCopyTabblesResult(1);
        public static moveOrCopyTabblesResult MocrParentDoesNotExistAnymore { get; } = new moveOrCopyTabblesResult(2);
        public static moveOrCopyTabblesResult MocrCannotMoveSharedTags { get; } = new moveOrCopyTabblesResult(3);
        public bool IsMocrCannotMoveSharedTags => Tag == 3;

        public sealed class MocrTabbleMoved : moveOrCopyTabblesResult
        {
            internal MocrTabbleMoved(tabbleMovedInfo item) : base(0)
            {
                Item = item;
            }

            public tabbleMovedInfo Item { get; }
        }
    }

    /// <summary>
    /// Outcome of taking a tabble out of a parent tag; RrtDone may carry a message for the user.
    /// </summary>
    public class resultRemoveTabblesFromParent
    {
        /// <summary>
        /// Tag 0 is RrtDone. The Tags class names the numbers callers switch on: 1 workspace is the
        /// only parent, 2 tabble not found, 3 parent not found, 4 shared tags.
        /// </summary>
        internal resultRemoveTabblesFromParent(int tag) { Tag = tag; }
        public int Tag { get; }
        public static resultRemoveTabblesFromParent NewRrtDone(FSharpOption<string> item) => new RrtDone(item);
        public static resultRemoveTabblesFromParent RrtNotDoneWorkspaceIsTheOnlyParent { get; } = new resultRemoveTabblesFromParent(1);

        public static class Tags
        {
            public const int RrtNotDoneWorkspaceIsTheOnlyParent = 1;
            public const int RrtTabbleNotFound = 2;
            public const int RrtParentNotFound = 3;
            public const int RrtSharedTags = 4;
        }

        public sealed class RrtDone : resultRemoveTabblesFromParent
        {
            internal readonly FSharpOption<string> item;

            internal RrtDone(FSharpOption<string> item) : base(0)
            {
                this.item = item;
            }
        }
    }

    /// <summary>
    /// Outcome of sharing a tag with groups.
    /// </summary>
    public sealed class shareTagResult
    {
        internal shareTagResult(int tag) { Tag = tag; }
        public int Tag { get; }
        public static shareTagResult StrOnlyOwnerCanSetGroups { get; } = new shareTagResult(0);
        public static shareTagResult StrYouDontHavePermissionToShareTags { get; } = new shareTagResult(1);
        public static shareTagResult StrOk { get; } = new shareTagResult(2);
    }

    /// <summary>
    /// Outcome of sharing all of the user's tags with groups.
    /// </summary>
    public sealed class shareAllTagsResult
    {
        internal shareAllTagsResult(int tag) { Tag = tag; }
        public int Tag { get; }
        public static shareAllTagsResult SatrYouDontHavePermissionToShareTags { get; } = new shareAllTagsResult(0);
        public static shareAllTagsResult SatrOk { get; } = new shareAllTagsResult(1);
    }

    /// <summary>
    /// The suggested tabbles and items of a file panel, or the input path that was too long.
    /// </summary>
    public abstract class computeSuggestedTabblesResult
    {
        /// <summary>
        /// There is no Tag here; the two cases are told apart by type. CsreSomeInputPathTooLong
        /// carries the message of the SQL Server error 8152.
        /// </summary>
        public static computeSuggestedTabblesResult NewCsreOk(sqlServerInterop.suggestedTabblesAndCts1 item) => new CsreOk(item);
        public static computeSuggestedTabblesResult NewCsreSomeInputPathTooLong(string item) => new CsreSomeInputPathTooLong(item);

        public sealed class CsreOk : computeSuggestedTabblesResult
        {
            internal readonly sqlServerInterop.suggestedTabblesAndCts1 item;

            internal CsreOk(sqlServerInterop.suggestedTabblesAndCts1 item)
            {
                this.item = item;
            }
        }

        public sealed class CsreSomeInputPathTooLong : computeSuggestedTabblesResult
        {
            internal readonly string item;

            internal CsreSomeInputPathTooLong(string item)
            {
                this.item = item;
            }
        }
    }

    /// <summary>
    /// How the visible tabbles are ordered.
    /// </summary>
    public sealed class sortMode
    {
        internal sortMode(int tag) { Tag = tag; }
        public int Tag { get; }
        public static sortMode SmLastOpened { get; } = new sortMode(0);
        public static sortMode SmLastAddedToCt { get; } = new sortMode(1);
    }

    /// <summary>
    /// Whether tags the user may not use are skipped or stop the whole tagging.
    /// </summary>
    public sealed class skipTags
    {
        internal skipTags(int tag) { Tag = tag; }
        public int Tag { get; }
        public static skipTags SkipTagsForWhichYouDontHavePermission { get; } = new skipTags(0);
        public bool IsSkipTagsForWhichYouDontHavePermission => Tag == 0;
        public static skipTags DoNotSkipTags { get; } = new skipTags(1);
    }

    /// <summary>
    /// Outcome of adding a rule (in place of ruleToDel, when given).
    /// </summary>
    public sealed class addRuleResult
    {
        internal addRuleResult(int tag) { Tag = tag; }
        public int Tag { get; }
        public static addRuleResult ArrCannotCreateRuleSomeTagDoesNotExistAnymore { get; } = new addRuleResult(0);
        public static addRuleResult ArrOk { get; } = new addRuleResult(1);
        public static addRuleResult ArrRuleToReplaceDoesNotExistAnymore { get; } = new addRuleResult(2);
    }

    /// <summary>
    /// Outcome of adding a folder to the folders watched for, or kept out of, automatic tagging.
    /// </summary>
    public class addFolderToWatchRes
    {
        /// <summary>
        /// AddFolderToWatchWorkflow gives AftwOk for a return value of 0 and AftwError for any
        /// other value.
        /// </summary>
        internal addFolderToWatchRes(int tag) { Tag = tag; }
        public int Tag { get; }
        public static addFolderToWatchRes AftwOk { get; } = new addFolderToWatchRes(0);
        public static addFolderToWatchRes NewAftwError(int item) => new AftwError(item);

        public sealed class AftwError : addFolderToWatchRes
        {
            internal AftwError(int item) : base(1) { }
        }
    }

    /// <summary>
    /// Where a newly created tabble is placed: under the workspace, or under no parent.
    /// </summary>
    public sealed class parent
    {
        /// <summary>
        /// Only tag 1 has an instance. CreateTabbleWorkflow sends 1 to the procedure for
        /// ParWorkspace and 0 for anything else.
        /// </summary>
        internal parent(int tag) { Tag = tag; }
        public int Tag { get; }
        public static parent ParWorkspace { get; } = new parent(1);
        public bool IsParWorkspace => Tag == 1;
    }

    /// <summary>
    /// Outcome of the second step of computing the suggested tabbles of a file panel.
    /// </summary>
    public abstract partial class resultComputeSuggestedStep2
    {
        internal resultComputeSuggestedStep2(int tag)
        {
            _tag = tag;
        }

        /// <summary>
        /// Case number: 0 Rcs2Ok; 1 to 3 the timeouts of reading the database, filtering the files
        /// and computing the suggested tabbles; 4 an input path too long. Only Rcs2Ok is made.
        /// </summary>
        public int Tag => _tag;

        public static resultComputeSuggestedStep2 NewRcs2Ok(sqlServerInterop.suggestedTabblesAndCts1 item) => new Rcs2Ok(item);

        // The interfaces that the other half of the class declares.
        public bool Equals(resultComputeSuggestedStep2 obj) => StructuralUnion.Equals(this, obj, LanguagePrimitives.GenericEqualityERComparer);
        /// <summary>
        /// Equality goes through StructuralUnion with the comparer given. The typed Equals above
        /// uses F#'s ER comparer.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => StructuralUnion.Equals(this, obj, comp);
        public int GetHashCode(IEqualityComparer comp) => StructuralUnion.GetHashCode(this, comp);

        public sealed class Rcs2Ok : resultComputeSuggestedStep2
        {
            internal readonly sqlServerInterop.suggestedTabblesAndCts1 item;

            internal Rcs2Ok(sqlServerInterop.suggestedTabblesAndCts1 item) : base(0)
            {
                this.item = item;
            }
        }
    }

    /// <summary>
    /// The permissions to set on users; None leaves a permission as it is.
    /// </summary>
    public sealed class flagsSetUserData
    {
        public FSharpOption<bool> canCreateTags { get; }
        public FSharpOption<bool> canDeleteTags { get; }
        public FSharpOption<bool> canRenameTags { get; }
        public FSharpOption<bool> canShareTags { get; }
        public FSharpOption<bool> canTagFiles { get; }
        public FSharpOption<bool> canUntagFiles { get; }
        public FSharpOption<bool> isSupervisor { get; }
        public FSharpOption<bool> canMoveSharedTags { get; }

        public flagsSetUserData(FSharpOption<bool> canCreateTags, FSharpOption<bool> canDeleteTags, FSharpOption<bool> canRenameTags, FSharpOption<bool> canShareTags, FSharpOption<bool> canTagFiles, FSharpOption<bool> canUntagFiles, FSharpOption<bool> isSupervisor, FSharpOption<bool> canMoveSharedTags)
        {
            this.canCreateTags = canCreateTags;
            this.canDeleteTags = canDeleteTags;
            this.canRenameTags = canRenameTags;
            this.canShareTags = canShareTags;
            this.canTagFiles = canTagFiles;
            this.canUntagFiles = canUntagFiles;
            this.isSupervisor = isSupervisor;
            this.canMoveSharedTags = canMoveSharedTags;
        }
    }

    /// <summary>
    /// What the desktop and the file panels show anew once a tabble changed in the database: its
    /// name and colour (None when it no longer exists) and its parents.
    /// </summary>
    public sealed class onAksModifiedInDbUpdateDesktopAndFpsData
    {
        public onAksModifiedInDbUpdateDesktopAndFpsData(FSharpOption<Tabbles_decl.logicalTabbleWithInitData> oadInitData, FSharpList<Tabbles_decl.phTabble> oadParents) { }
    }

    /// <summary>
    /// A drive letter with its colon, such as "Z:", and the network path it is mapped to.
    /// </summary>
    public sealed class LetteraEUnc
    {
        public LetteraEUnc(string letterColon, string uncPath)
        {
            this.letterColon = letterColon;
            this.uncPath = uncPath;
        }

        public string letterColon { get; }
        public string uncPath { get; }
    }

    /// <summary>
    /// A network path and the folder on the server that it shares.
    /// </summary>
    public sealed class UncAndPathOnServer
    {
        public string uncPath { get; }
        public string physicalPathOnServer { get; }
    }

    // ------------------------------------------------------------------------------------------
    // Steps of the jobs of this module that no file holds. The procedures are called as the other
    // steps of this module call them: the user's name and password go with every call, and the
    // @noAuth output tells whether he may do what was asked.
    // ------------------------------------------------------------------------------------------

    internal static sqlServerInterop.param parIn(string name, object value)
    {
        // The value goes through as it is, so a missing value must be DBNull.Value, as
        // computeSuggestedTabblesAndCtsOfOpenTabbles_Web4_versioneDiSopra does for @extName.
        return sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar(name, value));
    }

    /// <summary>
    /// An output scalar. Callers pass 0, false or an empty string as the starting value, to suit
    /// the kind of answer they read back.
    /// </summary>
    internal static sqlServerInterop.param parOut(string name, object initialValue)
    {
        return sqlServerInterop.param.NewParScalarOut(new sqlServerInterop.paramScalar(name, initialValue));
    }

    /// <summary>
    /// fill is wrapped as an F# function from DataTable to unit; the null it returns stands for
    /// unit.
    /// </summary>
    internal static sqlServerInterop.param parTable(string name, Action<DataTable> fill)
    {
        return sqlServerInterop.param.NewParTable(new sqlServerInterop.paramTable(name, FSharpFunc<DataTable, Unit>.FromConverter(dt =>
        {
            fill(dt);
            return null;
        })));
    }

    /// <summary>A table parameter with one row per tabble, in the layout of objArrOfAk.</summary>
    internal static sqlServerInterop.param parTabbles(string name, IEnumerable<phTabble> aks)
    {
        return parTable(name, dt =>
        {
            // Columns first, then one row per tabble with its running index 0, 1, 2 as objArrOfAk
            // takes it. An empty sequence gives a table with columns and no rows.
            sqlServerInterop.datatableAddColumnsForLogicalTabble(dt);
            int i = 0;
            foreach (phTabble ak in aks)
            {
                dt.Rows.Add(sqlServerInterop.objArrOfAk(i, ak));
                i++;
            }
        });
    }

    /// <summary>A table parameter with one row per item, in the layout of objArrOfCt.</summary>
    internal static sqlServerInterop.param parCts(string name, IEnumerable<ctInDbFormat> cts)
    {
        return parTable(name, dt =>
        {
            // The same layout rule as parTabbles: columns first, then one row per item with a
            // running index. An empty sequence gives no rows.
            sqlServerInterop.datatableAddColumnsForCt(dt);
            int i = 0;
            foreach (ctInDbFormat ct in cts)
            {
                dt.Rows.Add(sqlServerInterop.objArrOfCt(i, ct));
                i++;
            }
        });
    }

    /// <summary>
    /// The Value of the output parameter picked by pickUnico with an exact, case-sensitive name
    /// test. The name must be written as it was given to parOut, the @ included.
    /// </summary>
    internal static object outValue(sqlServerInterop.storedProcResult res, string name)
    {
        return ListUtils.pickUnico(FSharpFunc<SqlParameter, bool>.FromConverter(pa => string.Equals(pa.ParameterName, name)), res.outParams).Value;
    }

    /// <summary>The int an output parameter came back with; DBNull counts as 0.</summary>
    internal static int outInt(sqlServerInterop.storedProcResult res, string name)
    {
        object v = outValue(res, name);
        // Example: an output left NULL gives 0, and a bit output true gives 1 through
        // Convert.ToInt32.
        return v is DBNull ? 0 : Convert.ToInt32(v);
    }

    /// <summary>
    /// Wraps a C# lambda as the F# binder, so steps chain without a separate FSharpFunc subclass
    /// for each one.
    /// </summary>
    internal static FSharpAsync<R> bindAsync<T, R>(FSharpAsync<T> computation, Func<T, FSharpAsync<R>> f)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(computation, FSharpFunc<T, FSharpAsync<R>>.FromConverter(x => f(x)));
    }

    /// <summary>
    /// An async that completes at once with value.
    /// </summary>
    internal static FSharpAsync<T> ret<T>(T value)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(value);
    }

    /// <summary>
    /// Calls the procedure as the current user, with @uname, @pwd and @noAuth before the given
    /// parameters, fails when he may not, and hands the result to cont.
    /// </summary>
    internal static FSharpAsync<T> procOfUser<T>(string debugCaller, string procName, IEnumerable<sqlServerInterop.param> pars, Func<sqlServerInterop.storedProcResult, FSharpAsync<T>> cont)
    {
        // The user is read when the step runs, so a step built earlier runs as whoever is logged
        // in at that moment.
        return procAsUser(Misc.getUid(), debugCaller, procName, pars, cont);
    }

    /// <summary>procOfUser for the given user.</summary>
    internal static FSharpAsync<T> procAsUser<T>(userData uid, string debugCaller, string procName, IEnumerable<sqlServerInterop.param> pars, Func<sqlServerInterop.storedProcResult, FSharpAsync<T>> cont)
    {
        // The three fixed parameters come first, then the caller's in their order, with @noAuth
        // starting at 0.
        FSharpList<sqlServerInterop.param> all = ListModule.OfSeq(new[] { parIn("@uname", uid.udUserName), parIn("@pwd", uid.udPassword), parOut("@noAuth", 0) }.Concat(pars));
        return bindAsync(sqlServerInterop.execStoredProcWithRetryDebugInfo(null, null, debugCaller, procName, all), res =>
        {
            // The check comes before cont, so cont only sees the result of a call the user was
            // allowed to make.
            Misc.failIfNoAuth(outInt(res, "@noAuth"));
            return cont(res);
        });
    }

    /// <summary>Runs f on a data context of the database, away from the UI thread.</summary>
    internal static FSharpAsync<T> withEntities<T>(Func<Db.tabblesEntities, userData, T> f)
    {
        // ccr_toDel supplies the data context. Misc.getUid is read after bg, inside the step, so f
        // sees the user current when it runs.
        return sqlServerInterop.ccr_toDel(FSharpFunc<Db.tabblesEntities, FSharpAsync<T>>.FromConverter(dd =>
            bindAsync(Tabbles_decl.bg(), unitVar => ret(f(dd, Misc.getUid())))));
    }

    internal static phTabble tabbleOfTag(phTag tag)
    {
        // Wraps a tag as the set-tabble case PtsTag, the form the table parameters and the parent
        // lists use.
        return phTabble.NewPts(physicalTabbleSet.NewPtsTag(tag));
    }

    /// <summary>The tags among the tabbles, in their order.</summary>
    internal static FSharpList<phTag> tagsOfTabbles(IEnumerable<phTabble> aks)
    {
        // Folder, extension and filter tabbles are dropped, and duplicates stay. Example: [tag A,
        // folder F, tag B] gives [A, B].
        return ListModule.OfSeq(aks.OfType<phTabble.PhysicalSetCase>().Select(s => s.Item).OfType<physicalTabbleSet.PtsTag>().Select(t => t.Item));
    }

    /// <summary>The extension of a path without its dot, such as "txt" for "a.txt".</summary>
    internal static string extensionWithoutDot(string path)
    {
        string ext;
        try
        {
            // Path.GetExtension may throw ArgumentException for a path with characters it rejects.
            // The catch then falls back to the text from the last dot.
            ext = System.IO.Path.GetExtension(path);
        }
        catch (ArgumentException)
        {
            int dot = path.LastIndexOf('.');
            // Example: on the fallback a path ending in b.doc gives ".doc", and a path with no dot
            // gives the empty string.
            ext = dot < 0 ? "" : path.Substring(dot);
        }
        // Every leading dot goes: ".txt" gives "txt", and the empty string stays empty.
        return ext.TrimStart('.');
    }

    // ---- dbFunctionsWithTransactions.cs ----

    /// <summary>
    /// Runs f inside a TransactionScope that flows with the async, so the connections it opens on
    /// any thread enlist in it. The scope commits only when f finishes normally.
    /// </summary>
    internal sealed class ExecInTransactionAsyncComputation<T> : FSharpFunc<Unit, FSharpAsync<T>>
    {
        /// <summary>
        /// The transactional body. It is invoked afresh each time the async runs, so each run gets
        /// its own scope.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<T>> f;

        internal ExecInTransactionAsyncComputation(FSharpFunc<Unit, FSharpAsync<T>> f)
        {
            this.f = f;
        }

        public override FSharpAsync<T> Invoke(Unit unitVar)
        {
            // Enabled lets the ambient transaction follow the async across threads. Without it,
            // work resumed on another thread would run outside the scope and its connections would
            // not enlist.
            var scope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeAsyncFlowOption.Enabled);
            FSharpAsync<T> work = bindAsync(f.Invoke(null), result =>
            {
                // Complete runs only after f has produced its result. An exception in f skips it,
                // and the Dispose below then rolls the transaction back.
                scope.Complete();
                return ret(result);
            });
            // TryFinally disposes the scope on success, failure and cancellation alike. Disposing
            // a completed scope commits, and disposing any other scope aborts.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.TryFinally(work, FSharpFunc<Unit, Unit>.FromConverter(unitVar2 =>
            {
                scope.Dispose();
                return null;
            }));
        }
    }

    /// <summary>exactlyOneOrNone found two or more rows where at most one may stand.</summary>
    public class MoreThanOne : Exception
    {
        public MoreThanOne() : base("more than one row where at most one was expected")
        {
        }
    }

    /// <summary>Keeps the tabbles the search has not visited yet.</summary>
    internal sealed class VisitedFilter : FSharpFunc<phTabble, bool>
    {
        public FSharpList<phTabble> visited;

        internal VisitedFilter(FSharpList<phTabble> visited)
        {
            this.visited = visited;
        }

        public override bool Invoke(phTabble x)
        {
            // ListModule.Contains is a linear scan with F# equality, so filtering n tabbles
            // against v visited ones costs n times v comparisons.
            return !ListModule.Contains(x, visited);
        }
    }

    /// <summary>The name an item is searched by: the file name, the link's description or address, the command's description.</summary>
    internal static string nameOfCtUnknown(Misc.ctUnknown ctu)
    {
        switch (ctu)
        {
            case Misc.ctUnknown.CtuFile file:
                // removeTrailingSlash runs first, so a folder path ending in a slash yields the
                // folder's own name; GetFileName would give an empty string for it.
                return System.IO.Path.GetFileName(Misc.removeTrailingSlash(file.Item.File.FilePath));
            case Misc.ctUnknown.CtuUrl url:
                // An empty or missing description falls back to the address itself.
                return string.IsNullOrEmpty(url.Item.Url.luDesc) ? url.Item.Url.luUrl : url.Item.Url.luDesc;
            default:
                // Any case other than a file or a web link is cast to CtuGen.
                return ((Misc.ctUnknown.CtuGen)ctu).Item.Generic.lgDesc;
        }
    }

    /// <summary>
    /// Decides on this machine whether an item belongs directly under a tabble. A folder tabble
    /// holds the files and folders that stand in its folder on disk; the web-link tabble holds the
    /// links; a filter holds what its condition accepts, a file only while it is on disk. The
    /// workspace, computer and favorites tags hold tabbles, not items.
    /// </summary>
    internal sealed class ContextTableStarter : FSharpFunc<Unit, FSharpAsync<AsyncPayload>>
    {
        public Misc.ctUnknown ctu;
        public phTabble ak;

        internal ContextTableStarter(Misc.ctUnknown ctu, phTabble ak)
        {
            this.ctu = ctu;
            this.ak = ak;
        }

        private static FSharpAsync<AsyncPayload> answer(bool yes)
        {
            // Yes and no complete through different helper steps, ResultStepOne for yes and
            // ResultStepTwo for no.
            return yes
                ? AsyncPrimitives.MakeAsync(new ResultStepOne(AsyncPayload.CiaYes))
                : AsyncPrimitives.MakeAsync(new ResultStepTwo(AsyncPayload.CiaNo));
        }

        private FSharpAsync<AsyncPayload> fileOnDisk(Misc.fileKeyUnknown fku)
        {
            // The existence check gets the file and, when fku has one, its other path. Otherwise
            // it gets None.
            FSharpOption<string> pathAlt = fku.OtherPath == null ? null : FSharpOption<string>.Some(fku.OtherPath.Value.FilePath);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PathExistenceCheck(fku, fku.File, pathAlt));
        }

        public override FSharpAsync<AsyncPayload> Invoke(Unit unitVar)
        {
            // file is null for web links and commands, and every test below that needs a file
            // checks it.
            Misc.ctUnknown.CtuFile file = ctu as Misc.ctUnknown.CtuFile;
            if (ak is phTabble.PhysicalSetCase set)
            {
                if (set.Item is physicalTabbleSet.PtsFolder folder)
                {
                    // A folder tabble never holds a link or a command. For a file, the existence
                    // check is bound first and ParentFolderCheck judges its answer against the
                    // folder.
                    if (file == null)
                    {
                        return answer(false);
                    }
                    return AsyncPrimitives.MakeAsync(new BindCiaStep(fileOnDisk(file.Item), new ParentFolderCheck(folder.Item, file.Item)));
                }
                // Any other set tabble answers at once. Only the web-link tabble with a link gives
                // yes; tags, the workspace and the rest give no here.
                return answer(set.Item.IsPtsIsUrl && ctu is Misc.ctUnknown.CtuUrl);
            }
            bool yes;
            // ak must be a where-tabble at this point, and the cast is made on that basis.
            switch (((phTabble.PhysicalWhereCase)ak).Item)
            {
                case physicalTabbleWhere.PtwTaggableNameContains nameContains:
                    // A case-insensitive substring test on the name from nameOfCtUnknown. A null
                    // name counts as empty, which matches only an empty search text. Example:
                    // "Report" is found in "q3 report.pdf".
                    yes = (nameOfCtUnknown(ctu) ?? "").IndexOf(nameContains.Item1, StringComparison.OrdinalIgnoreCase) >= 0;
                    break;
                case physicalTabbleWhere.PtwExtensionIs extensionIs:
                    // Extension tests hold for files only; a link or a command is never of a file
                    // type.
                    yes = file != null && fileIsOfType(file.Item, extensionIs.Item);
                    break;
                case physicalTabbleWhere.PtwExtensionIsNot extensionIsNot:
                    yes = file != null && !fileIsOfType(file.Item, extensionIsNot.Item);
                    break;
                case physicalTabbleWhere.PtwIsNotAnUrl _:
                    // Files and commands pass; only links fail.
                    yes = !(ctu is Misc.ctUnknown.CtuUrl);
                    break;
                default:
                    // Any other filter answers no on this machine.
                    yes = false;
                    break;
            }
            // A yes for a file becomes final only once the file is found on disk. Links and
            // commands keep the answer as it is.
            if (yes && file != null)
            {
                return fileOnDisk(file.Item);
            }
            return answer(yes);
        }

        private static bool fileIsOfType(Misc.fileKeyUnknown fku, logicalFileType lft)
        {
            if (lft is logicalFileType.LftFolder)
            {
                // The folder type matches every directory, whatever its name.
                return fku.IsDir;
            }
            // Both sides lose their dots and compare ignoring case. A type ".TXT" matches
            // notes.txt and never matches a directory.
            string ext = ((logicalFileType.LftFile)lft).Item.lfeExt.TrimStart('.');
            return !fku.IsDir && string.Equals(extensionWithoutDot(fku.File.FilePath), ext, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>The name, colour and owner of each tabble as the tabble elements show them.</summary>
    internal sealed class UiInitTabbleDataComputation : FSharpFunc<Unit, FSharpAsync<FSharpList<logicalTabbleWithInitData>>>
    {
        public bool includeTagsOfSubord;
        public string caller;
        public FSharpList<phTabble> aks;

        internal UiInitTabbleDataComputation(bool includeTagsOfSubord, string caller, FSharpList<phTabble> aks)
        {
            this.includeTagsOfSubord = includeTagsOfSubord;
            this.caller = caller;
            this.aks = aks;
        }

        public override FSharpAsync<FSharpList<logicalTabbleWithInitData>> Invoke(Unit unitVar)
        {
            // @aks carries the tabbles in the objArrOfAk layout, with the flag for tags of
            // subordinate users beside it.
            var pars = new[] { parTabbles("@aks", aks), parIn("@includeTagsOfSubordUsers", includeTagsOfSubord) };
            // Rows of every result table are read. Rows that tabbleInitDataOfDataRow turns into
            // None are dropped, so the list may be shorter than aks.
            return procOfUser(caller, "uiInitOrUpdateTabbleElementGetData", pars, res =>
                ret(ListModule.OfSeq(res.tables.SelectMany(t => t.Rows.Cast<DataRow>()).Select(sqlServerInterop.tabbleInitDataOfDataRow).Where(o => o != null).Select(o => o.Value))));
        }
    }

    /// <summary>Records that the tabble was opened now, for the lists sorted by last opening.</summary>
    internal sealed class UpdateOpenTimeComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public phTabble ak;

        internal UpdateOpenTimeComputation(phTabble ak)
        {
            this.ak = ak;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // A single tabble is still sent as a one-row table, the same layout the calls for
            // several tabbles use.
            var pars = new[] { parTabbles("@aks", new[] { ak }) };
            return procOfUser("updateOpenTimeOfTabble", "updateOpenTimeOfTabble", pars, res => ret<Unit>(null));
        }
    }

    /// <summary>Records that the combination of tabbles was opened now, for the recent-combinations lists.</summary>
    internal sealed class UpdateFormulaUsageComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public formula_key fk;

        internal UpdateFormulaUsageComputation(formula_key fk)
        {
            this.fk = fk;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // A combination passes all its tabbles, and any other key is taken as FkTabble and
            // passes a list of one.
            IEnumerable<phTabble> aks = fk is formula_key.FkCombo combo ? (IEnumerable<phTabble>)combo.Item : new[] { ((formula_key.FkTabble)fk).Item };
            var pars = new[] { parTabbles("@aks", aks) };
            return procOfUser("update_usage_of_formula", "update_usage_of_formula", pars, res => ret<Unit>(null));
        }
    }

    /// <summary>The tags the items have, each once, as getTagsOfCtsWithDataMerged gives them without their data.</summary>
    internal sealed class GetTagsOfCtsComputation : FSharpFunc<Unit, FSharpAsync<FSharpList<phTag>>>
    {
        public string debugInfoCaller;
        public FSharpList<ctInDbFormat> cts;

        internal GetTagsOfCtsComputation(string debugInfoCaller, FSharpList<ctInDbFormat> cts)
        {
            this.debugInfoCaller = debugInfoCaller;
            this.cts = cts;
        }

        public override FSharpAsync<FSharpList<phTag>> Invoke(Unit unitVar)
        {
            // The setting for tags of subordinate users is read from Misc when the step runs, not
            // when it was built.
            var pars = new[]
            {
                parCts("@cts", cts),
                parIn("@includeTagsOfSubordUsers", Misc.gShowTagsOfSubordinateUsers),
                parIn("@machineName", Environment.MachineName)
            };
            // Distinct uses phTag's own equality, so a tag found on several items appears once, in
            // the order first seen.
            return procOfUser(debugInfoCaller, "getTagsOfCtsMerged", pars, res =>
                bindAsync(sqlServerInterop.phTabbleOfDataTables(res.tables), aks => ret(ListModule.OfSeq(tagsOfTabbles(aks).Distinct()))));
        }
    }

    /// <summary>Sets the drive letters that the whole organisation treats as network drives.</summary>
    internal sealed class SetNetworkDrivesComputation : FSharpFunc<Unit, FSharpAsync<int>>
    {
        public string[] letters;

        internal SetNetworkDrivesComputation(string[] letters)
        {
            this.letters = letters;
        }

        public override FSharpAsync<int> Invoke(Unit unitVar)
        {
            var pars = new[]
            {
                parTable("@letters", dt =>
                {
                    // One row per letter in the given order. The answer is @error as an int, 0
                    // when it comes back NULL.
                    sqlServerInterop.datatableAddColumnsForString(dt);
                    foreach (string letter in letters)
                    {
                        dt.Rows.Add(letter);
                    }
                }),
                parOut("@error", 0)
            };
            return procOfUser("uiSetNetworkDrivesOrgLevel", "setNetworkDrivesOrgLevel", pars, res => ret(outInt(res, "@error")));
        }
    }

    /// <summary>Filters whose name tells the removal outcome apart in the output parameters.</summary>
    internal sealed class RemovedParamFilter : FSharpFunc<SqlParameter, bool>
    {
        public override bool Invoke(SqlParameter pa)
        {
            // An exact, case-sensitive name test, the same kind outValue makes.
            return string.Equals(pa.ParameterName, "@removed");
        }

        internal static readonly RemovedParamFilter Instance = new RemovedParamFilter();
    }

    internal sealed class MovedToDesktopParamFilter : FSharpFunc<SqlParameter, bool>
    {
        public override bool Invoke(SqlParameter pa)
        {
            return string.Equals(pa.ParameterName, "@movedToDesktop");
        }

        internal static readonly MovedToDesktopParamFilter Instance = new MovedToDesktopParamFilter();
    }

    /// <summary>
    /// Takes the tabble out of the parent tag. The procedure refuses when the workspace is its only
    /// parent, and moves it to the desktop when it loses its last parent.
    /// </summary>
    internal sealed class UiRemoveTabbleComputation : FSharpFunc<Unit, FSharpAsync<resultRemoveTabblesFromParent>>
    {
        public phTabble tabbleChild;
        public phTag tagParent;

        internal UiRemoveTabbleComputation(phTabble tabbleChild, phTag tagParent)
        {
            this.tabbleChild = tabbleChild;
            this.tagParent = tagParent;
        }

        public override FSharpAsync<resultRemoveTabblesFromParent> Invoke(Unit unitVar)
        {
            // @removed and @movedToDesktop start false and come back as the procedure's answer.
            // ResolveRemoveFromParent reads them together with the tabble and the parent.
            var pars = new[]
            {
                parTabbles("@child", new[] { tabbleChild }),
                parIn("@parentName", tagParent.pgName),
                parIn("@parentIdOwner", tagParent.pgIdOwner),
                parOut("@removed", false),
                parOut("@movedToDesktop", false)
            };
            return procOfUser("uiRemoveTabbleFromParent", "removeTabbleFromParent", pars, res => ResolveRemoveFromParent(tabbleChild, tagParent, res, null));
        }
    }

    /// <summary>
    /// Renames the tag. The answer is whether the tag was not found, whether the name is taken,
    /// the permission error and the confidentiality level of the tag.
    /// </summary>
    internal sealed class RenameTagComputation : FSharpFunc<Unit, FSharpAsync<Tuple<bool?, bool?, int?, int?>>>
    {
        public phTag lt;
        public string newName;

        internal RenameTagComputation(phTag lt, string newName)
        {
            this.lt = lt;
            this.newName = newName;
        }

        public override FSharpAsync<Tuple<bool?, bool?, int?, int?>> Invoke(Unit unitVar)
        {
            return withEntities((dd, uid) =>
            {
                int? noAuth = null;
                int? noPermission = null;
                bool? tabbleNotFound = null;
                bool? nameAlreadyExists = null;
                int? confidLevel = null;
                // The rows name the files whose tags changed; the rename itself is what counts here.
                dd.renameTag(lt.pgName, lt.pgIdOwner, newName, uid.udUserName, uid.udPassword, ref noAuth, ref noPermission, ref tabbleNotFound, ref nameAlreadyExists, ref confidLevel).ToList();
                // This check runs after ToList has read all the rows, so the ref outputs have been
                // returned by then.
                Misc.failIfNoAuth(noAuth);
                // Each of the four values stays null when the procedure did not set it, and the
                // null is passed on as it is.
                return Tuple.Create(tabbleNotFound, nameAlreadyExists, noPermission, confidLevel);
            });
        }
    }

    internal sealed class SaveThumbSettingsComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public bool thumbEnabled;
        public string folder;

        internal SaveThumbSettingsComputation(bool thumbEnabled, string folder)
        {
            this.thumbEnabled = thumbEnabled;
            this.folder = folder;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return withEntities<Unit>((dd, uid) =>
            {
                int? noAuth = null;
                // Arguments follow the procedure's order: credentials, noAuth, then the folder and
                // the flag.
                dd.saveThumbSettings(uid.udUserName, uid.udPassword, ref noAuth, folder, thumbEnabled);
                Misc.failIfNoAuth(noAuth);
                return null;
            });
        }
    }

    /// <summary>The colours of the user's palette in the order the colour dialog shows them.</summary>
    internal sealed class ColorsOrderedComputation : FSharpFunc<Unit, FSharpAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>>>
    {
        public int uid;

        internal ColorsOrderedComputation(int uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>> Invoke(Unit unitVar)
        {
            // uid is the palette owner the caller gave, not the logged-in user. ToList reads the
            // rows before the list is built.
            return withEntities((dd, ud) => ListModule.OfSeq(dd.getColorsInPaletteOfUserSorted(uid).ToList()));
        }
    }

    internal sealed class TagColorComputation : FSharpFunc<Unit, FSharpAsync<System.Windows.Media.Color>>
    {
        public phTag lt;

        internal TagColorComputation(phTag lt)
        {
            this.lt = lt;
        }

        public override FSharpAsync<System.Windows.Media.Color> Invoke(Unit unitVar)
        {
            return withEntities((dd, uid) =>
            {
                byte? r = null, g = null, b = null;
                string colorName = null;
                int? idColor = null, confidLevel = null;
                dd.getColorOfTag(lt.pgName, lt.pgIdOwner, ref r, ref g, ref b, ref colorName, ref idColor, ref confidLevel);
                // Missing channels read as 0, so a tag with no colour comes back black, (0, 0, 0).
                // The name, id and confidentiality level that come back are not used here.
                return System.Windows.Media.Color.FromRgb(r.GetValueOrDefault(), g.GetValueOrDefault(), b.GetValueOrDefault());
            });
        }
    }

    internal sealed class ExtColorComputation : FSharpFunc<Unit, FSharpAsync<System.Windows.Media.Color>>
    {
        public logicalExt le;

        internal ExtColorComputation(logicalExt le)
        {
            this.le = le;
        }

        public override FSharpAsync<System.Windows.Media.Color> Invoke(Unit unitVar)
        {
            return withEntities((dd, uid) =>
            {
                byte? r = null, g = null, b = null;
                string colorName = null;
                int? idColor = null;
                dd.getColorOfExt(le.lfeExt, le.lfeIdUserOwner, ref r, ref g, ref b, ref colorName, ref idColor);
                // As for tags: missing channels give 0, and the colour name and id are not used.
                return System.Windows.Media.Color.FromRgb(r.GetValueOrDefault(), g.GetValueOrDefault(), b.GetValueOrDefault());
            });
        }
    }

    /// <summary>Gives a tag or an extension tabble the colour; any other tabble has none, and false says so.</summary>
    internal sealed class SetTabbleColorComputation : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public phTabble lf;
        public int colId;

        internal SetTabbleColorComputation(phTabble lf, int colId)
        {
            this.lf = lf;
            this.colId = colId;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            return withEntities((dd, uid) =>
            {
                int? oldColor = null;
                int? noAuth = null;
                // Only a tag or a file-extension tabble takes a colour. Every other kind, the
                // folder type among them, returns false with no database call and no noAuth check.
                if (lf is phTabble.PhysicalSetCase set && set.Item is physicalTabbleSet.PtsTag tag)
                {
                    dd.setColorOfTag(tag.Item.pgName, colId, ref oldColor, uid.udUserName, uid.udPassword, ref noAuth);
                }
                else if (lf is phTabble.PhysicalWhereCase where && where.Item is physicalTabbleWhere.PtwExtensionIs ext && ext.Item is logicalFileType.LftFile file)
                {
                    dd.setColorOfExt(file.Item.lfeExt, colId, ref oldColor, uid.udUserName, uid.udPassword, ref noAuth);
                }
                else
                {
                    return false;
                }
                // Reached only after one of the two procedure calls.
                Misc.failIfNoAuth(noAuth);
                return true;
            });
        }
    }

    /// <summary>Sets the confidentiality level of a tag; other tabbles have none.</summary>
    internal sealed class SetConfidLevelComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public phTabble lf;
        public int confidLevel;

        internal SetConfidLevelComputation(phTabble lf, int confidLevel)
        {
            this.lf = lf;
            this.confidLevel = confidLevel;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return withEntities<Unit>((dd, uid) =>
            {
                // Any other tabble is left alone, and the step still succeeds.
                if (lf is phTabble.PhysicalSetCase set && set.Item is physicalTabbleSet.PtsTag tag)
                {
                    int? noAuth = null;
                    dd.setConfidLevelOfTag(tag.Item.pgName, confidLevel, uid.udUserName, uid.udPassword, ref noAuth);
                    Misc.failIfNoAuth(noAuth);
                }
                return null;
            });
        }
    }

    /// <summary>
    /// What follows tagging items without descendants: the panels and the shell learn of the items
    /// whose tags grew, and the result names them with the tags that already stood in the database.
    /// </summary>
    internal sealed class ContAfterTagCtsComputation : FSharpFunc<Unit, FSharpAsync<tagResult>>
    {
        public sqlServerInterop.storedProcResult l;
        public IEnumerable<ctInDbFormat> ctsWhichIncreasedTheirTags;
        public IEnumerable<phTabble> existingTags;
        public FSharpList<ctInDbFormat> cts;

        internal ContAfterTagCtsComputation(sqlServerInterop.storedProcResult l, IEnumerable<ctInDbFormat> ctsWhichIncreasedTheirTags, IEnumerable<phTabble> existingTags, FSharpList<ctInDbFormat> cts)
        {
            this.l = l;
            this.ctsWhichIncreasedTheirTags = ctsWhichIncreasedTheirTags;
            this.existingTags = existingTags;
            this.cts = cts;
        }

        public override FSharpAsync<tagResult> Invoke(Unit unitVar)
        {
            // The items are read into a list once, so the notifications and the result get the
            // same list.
            FSharpList<ctInDbFormat> increased = ListModule.OfSeq(ctsWhichIncreasedTheirTags);
            // Its Invoke is called directly, before the result is built.
            new EnqueueCtUpdatesAndNotifications(increased).Invoke(null);
            // existingTags holds tabbles; tagsOfTabbles keeps the tags among them.
            return ret(tagResult.NewTagged(increased, tagsOfTabbles(existingTags)));
        }
    }
    // ---- halves of classes whose other half stands in the module's files ----

    internal sealed partial class AnswerStepOne
    {
        public AsyncPayload value;
    }

    internal sealed partial class RemoveParentsBinder
    {
        public akAndParent akChild;
        public FSharpList<phTabble> curParents;
    }

    internal sealed partial class MoveOrCopyBatch
    {
        public FSharpList<akAndParent> aksChild;
        public phTag ltagParentDest;
        public userData uid;
        public bool move;
        public phTabble akParent;
    }

    internal sealed partial class AbortCheckBinding
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<applySingleRuleToSingleFileRes>> binder;
    }

    internal sealed partial class FilesWithTagsBinder
    {
        public FSharpAsync<FSharpList<fileAndTags>> computation;
        public FSharpFunc<FSharpList<fileAndTags>, FSharpAsync<Tuple<int, FSharpList<fileAndTags>>>> binder;

        internal FilesWithTagsBinder(FSharpAsync<FSharpList<fileAndTags>> computation, FSharpFunc<FSharpList<fileAndTags>, FSharpAsync<Tuple<int, FSharpList<fileAndTags>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
    }

    internal sealed partial class UsernameTableFiller
    {
        public FSharpList<string> usernames;

        internal UsernameTableFiller(FSharpList<string> usernames)
        {
            this.usernames = usernames;
        }
    }

    /// <summary>A table with one column "int", one row per group id.</summary>
    private static void fillGroupIds<T>(DataTable dt, IEnumerable<T> groups)
    {
        // A single int column named "int". Groups 3 and 5 make two rows, each group being the
        // row's only value, so T must convert to int.
        dt.Columns.Add("int", typeof(int));
        foreach (T g in groups)
        {
            dt.Rows.Add(g);
        }
    }

    internal sealed partial class AdminGroupTableFiller<a>
    {
        public override Unit Invoke(DataTable dt)
        {
            // The admin, member and removed group lists each fill their own table the same way.
            fillGroupIds(dt, groupsToAddAsAdmin);
            return null;
        }
    }

    internal sealed partial class MemberGroupTableFiller<b>
    {
        public override Unit Invoke(DataTable dt)
        {
            fillGroupIds(dt, groupsToAddAsMember);
            return null;
        }
    }

    internal sealed partial class RemovedGroupTableFiller<c>
    {
        public override Unit Invoke(DataTable dt)
        {
            fillGroupIds(dt, groupsToRemove);
            return null;
        }
    }

    public partial class createTabbleRes
    {
        internal readonly int _tag;
        /// <summary>
        /// Case numbers are those of createTabbleRes.Tags. Tags 4 and 6 carry data, the folder's
        /// name or the new tabble with its colour, so they have no shared instance.
        /// </summary>
        internal static readonly createTabbleRes _unique_CtrUtenteTargetNonTrovatoInOrganiz = new createTabbleRes(0);
        internal static readonly createTabbleRes _unique_CtrVoleviCrearePerAltriMaNonSeiSuperv = new createTabbleRes(1);
        internal static readonly createTabbleRes _unique_CtrNonHaiPermessiDiCreareTabble = new createTabbleRes(2);
        internal static readonly createTabbleRes _unique_CtrEsisteGiaTag = new createTabbleRes(3);
        internal static readonly createTabbleRes _unique_CtrEsisteGiaExt = new createTabbleRes(5);
    }

    /// <summary>The hashing and ordering F# gives the union: by case, then by the file result.</summary>
    public abstract partial class untagFolderResult
    {
        /// <summary>
        /// StructuralUnion does the work. The non-generic CompareTo forms fall back to F#'s generic
        /// comparer.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => StructuralUnion.GetHashCode(this, comp);
        public int CompareTo(object obj, IComparer comp) => StructuralUnion.CompareTo(this, obj, comp);
        public int CompareTo(untagFolderResult obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
        public int CompareTo(object obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
    }

    // ---- untagging ----

    /// <summary>
    /// Takes the tags off the items, none of their descendants. The procedure answers with the
    /// items whose tags decreased, or with the tag or the general permission the user lacks.
    /// </summary>
    internal sealed partial class UntagCtsWithoutDescendantsWorkflow
    {
        public override FSharpAsync<untagResultSingleFile> Invoke(Unit unitVar)
        {
            // The user is read once and also handed to StoredProcResultHandler, so the call and
            // the handling of its answer use the same credentials.
            userData uid = Misc.getUid();
            FSharpList<sqlServerInterop.param> pars = ListModule.OfArray(new[]
            {
                sqlServerInterop.param.NewParTable(new sqlServerInterop.paramTable("@tags", new TagRowsBuilder(tagsToRemove))),
                sqlServerInterop.param.NewParTable(new sqlServerInterop.paramTable("@cts", new CtRowsBuilder(TagContainers))),
                parIn("@uname", uid.udUserName),
                parIn("@pwd", uid.udPassword),
                parOut("@noAuth", 0),
                parOut("@error", 0),
                parOut("@tagWithNoPermission", "")
            });
            // Credentials and @noAuth are in pars already, so the procedure is called directly and
            // not through procOfUser.
            FSharpAsync<sqlServerInterop.storedProcResult> res = sqlServerInterop.execStoredProcWithRetryDebugInfo(null, null, "", "untagCtsWithoutDescendants", pars);
            return AsyncPrimitives.MakeAsync(new BindStoredProc(res, new StoredProcResultHandler(tagsToRemove, TagContainers, uid)));
        }
    }

    internal sealed partial class UntagAfterTags
    {
        public override FSharpAsync<untagResultSingleFile> Invoke(FSharpList<ctInDbFormat> ctsWhichDecreasedTags)
        {
            // Delay keeps PermissionCheckWorkflow from starting until the returned async runs.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PermissionCheckWorkflow(tagsToRemove, cts, uid, ctsWhichDecreasedTags));
        }
    }

    /// <summary>
    /// The file panels and the shell learn of the items whose tags decreased, the mails among the
    /// items lose the tags, and the result names those items.
    /// </summary>
    internal sealed partial class DelayedTagUpdate
    {
        public override FSharpAsync<untagResultSingleFile> Invoke(Unit unitVar)
        {
            // The notifications go out first. The mails are untagged next, and only then is the
            // UrOk result produced.
            new EnqueueCtUpdatesAndNotifications(ctsWhichDecreasedTags).Invoke(null);
            // The command items (CtGen) are taken as the mails; files and links are left out.
            FSharpList<logicalGeneric> emails = ListModule.OfSeq(cts.OfType<ctInDbFormat.CtGen>().Select(g => g.Item));
            FSharpAsync<Unit> untagEmails = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new EmailTagRemovalClosure(tagsToRemove, emails));
            FSharpAsync<untagResultSingleFile> ok = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new UntagOkAsyncFactory(ctsWhichDecreasedTags));
            return AsyncPrimitives.MakeAsync(new BindContinuation(untagEmails, new ResultThunk(ok)));
        }
    }

    /// <summary>Takes the removed tags out of the tag data kept beside the file.</summary>
    internal sealed partial class XmlTagRemover
    {
        public override Unit Invoke(System.Xml.Linq.XElement x)
        {
            // Names compare case-sensitively, so a tag "Work" does not remove an element named
            // "work".
            var names = new HashSet<string>(tagsToRemove.Select(t => t.pgName));
            // ToList takes a snapshot of the matches before any Remove, so removing elements does
            // not disturb the lazy Elements query. Elements without a name attribute stay.
            x.Elements("tag").Where(e => e.Attribute("name") != null && names.Contains(e.Attribute("name").Value)).ToList().ForEach(e => e.Remove());
            return null;
        }
    }

    /// <summary>Takes the deleted tag out of the tag data kept beside the file.</summary>
    internal sealed partial class PhTagXmlApplier
    {
        public override Unit Invoke(System.Xml.Linq.XElement x)
        {
            // The same snapshot-then-remove. Only elements whose name equals Tag2's exactly go.
            x.Elements("tag").Where(e => e.Attribute("name") != null && e.Attribute("name").Value == Tag2.pgName).ToList().ForEach(e => e.Remove());
            return null;
        }
    }

    /// <summary>
    /// A plug-in that listens to the tags hears which tags were removed and which items lost one
    /// of them; other plug-ins are skipped.
    /// </summary>
    internal sealed partial class PluginUpdateClosure
    {
        public override FSharpAsync<Unit> Invoke(TaggerApi.IPlugin plugin)
        {
            TaggerApi.IEventListener listener = plugin as TaggerApi.IEventListener;
            if (listener != null)
            {
                // The lists are built anew for each listener. getFileOrUrlFullpath reduces each
                // item to the one string the listener receives.
                listener.onTagsRemoved(tagsToRemove.Select(apiTagOfTag).ToList(), ctsWhichDecreasedTags.Select(comments.getFileOrUrlFullpath).ToList());
            }
            // Zero completes at once. A plug-in that is not an IEventListener hears nothing.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// The mails are among the items of the untag procedure (@cts), which drops their tags. Beyond
    /// the database only the mail client could hold them, and the program has no way to tell it:
    /// the pipe from Outlook is read only, and no function takes tags and mails to send there.
    /// </summary>
    internal sealed partial class EmailTagRemovalClosure
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>Untags the items and, when the user keeps tag data beside the files, updates it.</summary>
    internal sealed class UntagCtsAndQueueMetadataWorkflow : FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>>
    {
        public FSharpList<phTag> tags;
        public FSharpList<ctInDbFormat> cts;

        internal UntagCtsAndQueueMetadataWorkflow(FSharpList<phTag> tags, FSharpList<ctInDbFormat> cts)
        {
            this.tags = tags;
            this.cts = cts;
        }

        public override FSharpAsync<untagResultSingleFile> Invoke(Unit unitVar)
        {
            return dbUntagCtsWithoutDescendants(tags, cts);
        }
    }

    // ---- tagging ----

    internal class SqlExceptionTagTooLongResult : FSharpFunc<AsyncActivation<tagEmailResult>, AsyncReturn>
    {
        public tagEmailResult value;

        internal SqlExceptionTagTooLongResult(tagEmailResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<tagEmailResult> ctxt)
        {
            // Completes the async at once with the stored result, without running anything else.
            return AsyncActivation<tagEmailResult>.Success(ctxt, value);
        }
    }

    internal sealed class FakeSqlExceptionTagTooLongResult : SqlExceptionTagTooLongResult
    {
        internal FakeSqlExceptionTagTooLongResult(tagEmailResult value) : base(value)
        {
        }
    }

    /// <summary>
    /// Gives the items the tags, none of their descendants. The procedure answers with the items
    /// whose tags grew (first table) and the tags that already stood in the database (second
    /// table), or with what the user may not do; a too long web address is an answer too.
    /// </summary>
    internal sealed class TagCtsWithoutDescendantsWorkflow : FSharpFunc<Unit, FSharpAsync<tagResult>>
    {
        public string debugCaller;
        public skipTags skipTagsForWhichYouDontHavePermission;
        public FSharpList<ctInDbFormat> cts;
        public FSharpList<phTag> akStrLMayNotExist;

        internal TagCtsWithoutDescendantsWorkflow(string debugCaller, skipTags skipTagsForWhichYouDontHavePermission, FSharpList<ctInDbFormat> cts, FSharpList<phTag> akStrLMayNotExist)
        {
            this.debugCaller = debugCaller;
            this.skipTagsForWhichYouDontHavePermission = skipTagsForWhichYouDontHavePermission;
            this.cts = cts;
            this.akStrLMayNotExist = akStrLMayNotExist;
        }

        public override FSharpAsync<tagResult> Invoke(Unit unitVar)
        {
            // @error starts at 0, and @errorInfo1 and @tagWithNoPermission start as empty strings.
            var pars = new[]
            {
                parCts("@cts", cts),
                parTabbles("@tags", akStrLMayNotExist.Select(tabbleOfTag)),
                parIn("@skipTagsForWhichYouDontHavePermission", skipTagsForWhichYouDontHavePermission.IsSkipTagsForWhichYouDontHavePermission),
                parIn("@machineName", Environment.MachineName),
                parOut("@error", 0),
                parOut("@errorInfo1", ""),
                parOut("@tagWithNoPermission", "")
            };
            FSharpAsync<tagResult> work = procOfUser(debugCaller, "tagCtsWithoutDescendants", pars, l =>
            {
                // The codes are checked in order and the first match wins: 1 no permission to tag,
                // 2 forbidden drive, 3 path too long, with @errorInfo1 as the text, empty when it
                // is not a string.
                int error = outInt(l, "@error");
                if (error == 1)
                {
                    return ret(tagResult.NotTagged_YouDontHavePermissionToTagFiles);
                }
                if (error == 2)
                {
                    return ret(tagResult.NotTagged_DriveForbidden);
                }
                if (error == 3)
                {
                    return ret(tagResult.NewNotTagged_filePathTooLongForDb(outValue(l, "@errorInfo1") as string ?? ""));
                }
                // A string in @tagWithNoPermission names a refused tag. DBNull is not a string, so
                // with DBNull the flow goes on to the result tables.
                if (outValue(l, "@tagWithNoPermission") is string tagWithNoPermission)
                {
                    return ret(tagResult.NewNotTagged_TagWithoutPermission(tagWithNoPermission));
                }
                // Table 0 holds the items whose tags grew and table 1 the tags that were already
                // there. Both are parsed before contAfterTagCtsNonRecursive gets them with the
                // original items.
                return bindAsync(sqlServerInterop.ctsOfDataTables(null, new[] { l.tables[0] }), increased =>
                    bindAsync(sqlServerInterop.phTabbleOfDataTables(new[] { l.tables[1] }), existing =>
                        contAfterTagCtsNonRecursive(l, increased, existing, cts)));
            });
            // Exceptions from any step above, the procedure call included, go to
            // HandleTagCtsException.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.TryWith(work, FSharpFunc<Exception, FSharpAsync<tagResult>>.FromConverter(HandleTagCtsException));
        }
    }

    /// <summary>Gives the destination items every tag the source items have.</summary>
    internal sealed class CopyTagsWorkflow : FSharpFunc<Unit, FSharpAsync<tagResult>>
    {
        public FSharpList<ctInDbFormat> ctsSource;
        public FSharpList<ctInDbFormat> ctsDest;

        internal CopyTagsWorkflow(FSharpList<ctInDbFormat> ctsSource, FSharpList<ctInDbFormat> ctsDest)
        {
            this.ctsSource = ctsSource;
            this.ctsDest = ctsDest;
        }

        public override FSharpAsync<tagResult> Invoke(Unit unitVar)
        {
            // The merged tags of the source items, each once, go to the destination items.
            // DoNotSkipTags makes a single refused tag stop the whole copy.
            return bindAsync(getTagsOfCtsMerged("copyTagsFromCtsToCts", ctsSource), tags =>
                dbTagCtsWithoutDescendants("copyTagsFromCtsToCts", skipTags.DoNotSkipTags, Misc.getUid(), ctsDest, tags));
        }
    }

    /// <summary>
    /// Makes the tags of the mail exactly these: tags that do not exist yet are created with their
    /// colour, and tags the mail has and the list lacks are taken off.
    /// </summary>
    internal sealed class TagEmailExactlyWithTheseTagsWorkflow : FSharpFunc<Unit, FSharpAsync<tagEmailResult>>
    {
        public string emailCommandLine;
        public string emailSubj;
        public FSharpList<tagWithColor> tags_couldBeCreated;

        internal TagEmailExactlyWithTheseTagsWorkflow(string emailCommandLine, string emailSubj, FSharpList<tagWithColor> tags_couldBeCreated)
        {
            this.emailCommandLine = emailCommandLine;
            this.emailSubj = emailSubj;
            this.tags_couldBeCreated = tags_couldBeCreated;
        }

        public override FSharpAsync<tagEmailResult> Invoke(Unit unitVar)
        {
            var pars = new[]
            {
                parIn("@cmdLine", emailCommandLine),
                parIn("@desc", emailSubj),
                parTable("@tags", dt =>
                {
                    sqlServerInterop.datatableAddColumnsForTagWithColor(dt);
                    foreach (tagWithColor t in tags_couldBeCreated)
                    {
                        // One row per tag: name, owner, red, green, blue, and DBNull in the last
                        // column.
                        dt.Rows.Add(t.tcTag.pgName, t.tcTag.pgIdOwner, t.tcColorR, t.tcColorG, t.tcColorB, DBNull.Value);
                    }
                }),
                parOut("@error", 0)
            };
            // @error 1 means no permission to tag, and any other value gives ETagged.
            FSharpAsync<tagEmailResult> work = procOfUser("dbTagEmailExactlyWithTheseTags", "tagEmailExactlyWithTheseTags", pars, l =>
                ret(outInt(l, "@error") == 1 ? tagEmailResult.ENotTagged_youDontHavePermissionToTag : tagEmailResult.ETagged));
            // Exceptions from the call go to MapTagEmailException.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.TryWith(work, FSharpFunc<Exception, FSharpAsync<tagEmailResult>>.FromConverter(MapTagEmailException));
        }
    }

    /// <summary>Writes the tag into the tag data kept beside the file, unless it stands there already.</summary>
    internal sealed class XmlTagAdder : FSharpFunc<System.Xml.Linq.XElement, Unit>
    {
        public FSharpList<phTag> tags;

        internal XmlTagAdder(FSharpList<phTag> tags)
        {
            this.tags = tags;
        }

        public override Unit Invoke(System.Xml.Linq.XElement x)
        {
            // The names already present are read once. An element without a name attribute adds
            // null to the set, and no tag name equals null.
            var present = new HashSet<string>(x.Elements("tag").Select(e => (string)e.Attribute("name")));
            // Example: data holding A and B with tags [B, C] adds only C.
            foreach (phTag t in tags.Where(t => !present.Contains(t.pgName)))
            {
                x.Add(new System.Xml.Linq.XElement("tag", new System.Xml.Linq.XAttribute("name", t.pgName)));
            }
            return null;
        }
    }

    /// <summary>
    /// Tags the items and, when the user keeps tag data beside the files, writes the tags there for
    /// the files whose tags grew.
    /// </summary>
    internal sealed class TagCtsAndQueueMetadataWorkflow : FSharpFunc<Unit, FSharpAsync<tagResult>>
    {
        public string debugStr;
        public FSharpList<ctInDbFormat> cts;
        public FSharpList<phTag> tags;

        internal TagCtsAndQueueMetadataWorkflow(string debugStr, FSharpList<ctInDbFormat> cts, FSharpList<phTag> tags)
        {
            this.debugStr = debugStr;
            this.cts = cts;
            this.tags = tags;
        }

        public override FSharpAsync<tagResult> Invoke(Unit unitVar)
        {
            userData uid = Misc.getUid();
            return bindAsync(dbTagCtsWithoutDescendants(debugStr, skipTags.DoNotSkipTags, uid, cts, tags), res =>
            {
                // When tagging failed or the user keeps no shared data folder, the result passes
                // through unchanged.
                if (!(res is tagResult.Tagged tagged) || uid.udSharedDataFolder == null)
                {
                    return ret(res);
                }
                string sharedFolder = uid.udSharedDataFolder.Value;
                // For writes the XML one file after the other, and only for file items among those
                // whose tags grew; links and commands have no file to write beside.
                FSharpAsync<Unit> writeXml = ExtraTopLevelOperators.DefaultAsyncBuilder.For(
                    tagged.ctsWhichIncreasedTheirTags.OfType<ctInDbFormat.CtFile>().ToList(),
                    FSharpFunc<ctInDbFormat.CtFile, FSharpAsync<Unit>>.FromConverter(f => MiscBeforeDb.doSomethingWithXml(new XmlTagAdder(tags), f.Item.fiPath, sharedFolder)));
                // The caller gets the tagging result only after every XML write has finished.
                return bindAsync(writeXml, unitVar2 => ret(res));
            });
        }
    }

    // ---- logging in ----

    internal sealed class ReturnUserDataComputation : FSharpFunc<AsyncActivation<FSharpOption<userData>>, AsyncReturn>
    {
        public FSharpOption<userData> value;

        internal ReturnUserDataComputation(FSharpOption<userData> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<userData>> ctxt)
        {
            return AsyncActivation<FSharpOption<userData>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// The fixed data of the user with this name and password; None when the database has no such
    /// user.
    /// </summary>
    internal sealed class UserDataCoreWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpOption<userData>>>
    {
        public Db.tabblesEntities dd;
        public string uname;
        public string pwd;

        internal UserDataCoreWorkflow(Db.tabblesEntities dd, string uname, string pwd)
        {
            this.dd = dd;
            this.uname = uname;
            this.pwd = pwd;
        }

        public override FSharpAsync<FSharpOption<userData>> Invoke(Unit unitVar)
        {
            return bindAsync(Tabbles_decl.bg(), unitVar2 =>
            {
                int? noAuth = null;
                // FirstOrDefault takes the first row, or null when there is none. No row, or a
                // nonzero noAuth, gives None.
                Db.getFixedUserDataResult r = dd.getFixedUserData(uname, pwd, ref noAuth).FirstOrDefault();
                if (r == null || (noAuth.HasValue && noAuth.Value != 0))
                {
                    return ret<FSharpOption<userData>>(null);
                }
                // CreateUserDataAsync builds the full userData from the row and the credentials.
                return CreateUserDataAsync(uname, pwd, r, null);
            });
        }
    }

    /// <summary>Reads the user's data, trying again for as long as the database cannot be reached.</summary>
    internal sealed class UserDataRetryForeverWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpOption<userData>>>
    {
        public string uname;
        public string pwd;

        internal UserDataRetryForeverWorkflow(string uname, string pwd)
        {
            this.uname = uname;
            this.pwd = pwd;
        }

        public override FSharpAsync<FSharpOption<userData>> Invoke(Unit unitVar)
        {
            // Each attempt runs getUserDataOfUserIdCore_ on the data context ccr_toDel supplies.
            return sqlServerInterop.ccr_toDel(FSharpFunc<Db.tabblesEntities, FSharpAsync<FSharpOption<userData>>>.FromConverter(dd => getUserDataOfUserIdCore_(dd, uname, pwd)));
        }
    }

    /// <summary>The answer of the web login: the id of the user, 0 when there is none.</summary>
    internal sealed class HandleWebApiResult : FSharpFunc<TaggerLibCSharp.WebApiRet, FSharpAsync<authResult>>
    {
        public string tabblesUsernameEmail;
        public string tabblesUserPwd;
        public tabblesMode tabblesMode;

        internal HandleWebApiResult(string tabblesUsernameEmail, string tabblesUserPwd, tabblesMode tabblesMode)
        {
            this.tabblesUsernameEmail = tabblesUsernameEmail;
            this.tabblesUserPwd = tabblesUserPwd;
            this.tabblesMode = tabblesMode;
        }

        public override FSharpAsync<authResult> Invoke(TaggerLibCSharp.WebApiRet r)
        {
            // An id of 0 means no such user. Any other id logs in with the name and password as
            // typed.
            if (r.idUser == 0)
            {
                return ret(authResult.NewArUserNotFound(tabblesUsernameEmail));
            }
            return ret(authResult.NewAuthOk(new showWndLoginResult(tabblesMode, r.idUser, tabblesUsernameEmail, tabblesUserPwd)));
        }
    }

    internal sealed class BindWebApiResult : FSharpFunc<AsyncActivation<authResult>, AsyncReturn>
    {
        public FSharpAsync<TaggerLibCSharp.WebApiRet> computation;
        public FSharpFunc<TaggerLibCSharp.WebApiRet, FSharpAsync<authResult>> binder;

        internal BindWebApiResult(FSharpAsync<TaggerLibCSharp.WebApiRet> computation, FSharpFunc<TaggerLibCSharp.WebApiRet, FSharpAsync<authResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<authResult> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>Points the client at the web service and asks for JSON answers.</summary>
    internal static void initHttpClient(System.Net.Http.HttpClient client, string addr)
    {
        // new Uri throws for an address that is not absolute.
        client.BaseAddress = new Uri(addr);
        // Clear drops the Accept headers set before, so repeated calls leave exactly one,
        // application/json.
        client.DefaultRequestHeaders.Accept.Clear();
        client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
    }
    // ---- colours ----

    internal sealed class CreateColorWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public byte r;
        public byte g;
        public byte b;
        public FSharpOption<string> name;

        internal CreateColorWorkflow(byte r, byte g, byte b, FSharpOption<string> name)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.name = name;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return withEntities<Unit>((dd, uid) =>
            {
                int? idColor = null, noAuth = null, error = null;
                // A name of None is sent as null.
                dd.createColor(r, g, b, name == null ? null : name.Value, ref idColor, uid.udUserName, uid.udPassword, uid.udUserName, ref noAuth, ref error);
                Misc.failIfNoAuth(noAuth);
                return null;
            });
        }
    }

    internal sealed class SetColorDataWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public int idColor;
        public byte r;
        public byte g;
        public byte b;
        public FSharpOption<string> name;

        internal SetColorDataWorkflow(int idColor, byte r, byte g, byte b, FSharpOption<string> name)
        {
            this.idColor = idColor;
            this.r = r;
            this.g = g;
            this.b = b;
            this.name = name;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return withEntities<Unit>((dd, uid) =>
            {
                int? noAuth = null;
                // A name of None is sent as null. The colour is found by idColor, and its channels
                // and name are replaced.
                dd.setColorData(idColor, r, g, b, name == null ? null : name.Value, uid.udUserName, uid.udPassword, ref noAuth);
                Misc.failIfNoAuth(noAuth);
                return null;
            });
        }
    }

    internal sealed class ColorCountOfUserWorkflow : FSharpFunc<Unit, FSharpAsync<int>>
    {
        public int uid;

        internal ColorCountOfUserWorkflow(int uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<int> Invoke(Unit unitVar)
        {
            // Count reads every row of the sorted palette to count them.
            return withEntities((dd, ud) => dd.getColorsInPaletteOfUserSorted(uid).Count());
        }
    }

    internal sealed class ColorIsUsedWorkflow : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public int idcol;

        internal ColorIsUsedWorkflow(int idcol)
        {
            this.idcol = idcol;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            return withEntities((dd, uid) =>
            {
                bool? isUsed = null;
                dd.colorIsUsed(idcol, ref isUsed);
                // A null answer counts as not used.
                return isUsed.GetValueOrDefault();
            });
        }
    }

    internal sealed class DeleteColorWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public int idcol;

        internal DeleteColorWorkflow(int idcol)
        {
            this.idcol = idcol;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return withEntities<Unit>((dd, uid) =>
            {
                int? noAuth = null;
                dd.deleteColorAndReplaceWithGenericColor(idcol, uid.udUserName, uid.udPassword, ref noAuth);
                Misc.failIfNoAuth(noAuth);
                return null;
            });
        }
    }

    /// <summary>The colour the user gave the last tabble he created, if any.</summary>
    internal sealed class LastColorUsedHolder : FSharpFunc<Unit, FSharpAsync<FSharpOption<int>>>
    {
        public override FSharpAsync<FSharpOption<int>> Invoke(Unit unitVar)
        {
            return withEntities((dd, uid) =>
            {
                int? idLastColor = null, noAuth = null;
                dd.getLastColorUsedForNewTabble(ref idLastColor, uid.udUserName, uid.udPassword, ref noAuth);
                Misc.failIfNoAuth(noAuth);
                // The nullable id is turned into an F# option by Misc.optionOfNullable.
                return Misc.optionOfNullable(idLastColor);
            });
        }

        internal static readonly LastColorUsedHolder Instance = new LastColorUsedHolder();
    }

    // ---- creating tabbles ----

    /// <summary>The tabble a row of createTabble stands for: a tag, a folder or an extension.</summary>
    internal static phTabble tabbleOfCreateTabbleRow(Db.createTabbleResult row)
    {
        // The first non-null column decides: a tag name wins over a folder path, and a row with
        // neither is read as an extension. A missing owner id reads as 0.
        if (row.tagName != null)
        {
            return tabbleOfTag(new phTag(row.tagName, row.tagIdOwner.GetValueOrDefault()));
        }
        if (row.fshPath != null)
        {
            return phTabble.NewPts(physicalTabbleSet.NewPtsFolder(new logicalFolderShortcut(row.fshMachineName, row.fshPath, row.fshIdOwner.GetValueOrDefault(), row.fshName)));
        }
        return phTabble.NewPtw(physicalTabbleWhere.NewPtwExtensionIs(logicalFileType.NewLftFile(new logicalExt(row.extExt, row.extIdOwner.GetValueOrDefault()))));
    }

    /// <summary>
    /// Creates the tag, folder or extension tabble with its colour and confidentiality level,
    /// under the workspace when asked. The procedure's error tells why it refused: 1 the owner is
    /// not in the organisation, 2 only a supervisor creates for others, 3 no permission, 4 the tag
    /// exists, 5 the folder has a tabble (named in errFshName), 6 the extension has one.
    /// </summary>
    internal sealed class CreateTabbleWorkflow : FSharpFunc<Unit, FSharpAsync<createTabbleRes>>
    {
        public logiTabble ak_des;
        public int? idColor;
        public FSharpOption<int> confidLevel;
        public parent parent;

        internal CreateTabbleWorkflow(logiTabble ak_des, int? idColor, FSharpOption<int> confidLevel, parent parent)
        {
            this.ak_des = ak_des;
            this.idColor = idColor;
            this.confidLevel = confidLevel;
            this.parent = parent;
        }

        public override FSharpAsync<createTabbleRes> Invoke(Unit unitVar)
        {
            // Only one group of these values is filled, chosen by the kind of tabble, and the rest
            // go as null.
            string tagName = null, fshName = null, fshPath = null, fshMachineName = null, extExt = null;
            if (ak_des is logiTabble.LogicalSetCase set && set.Item is logicalTabbleSet.LtsTag tag)
            {
                tagName = tag.Item.lgName;
            }
            else if (ak_des is logiTabble.LogicalSetCase set2 && set2.Item is logicalTabbleSet.LtsFolder folder)
            {
                fshName = folder.Item.lfName;
                fshPath = folder.Item.lfPath;
                fshMachineName = folder.Item.lfMachineName;
            }
            else if (ak_des is logiTabble.LogicalWhereCase where && where.Item is logicalTabbleWhere.LtwExtensionIs ext && ext.Item is logicalFileType.LftFile file)
            {
                extExt = file.Item.lfeExt;
            }
            else
            {
                // Any other kind of tabble reaches fail2 with the reason.
                Tabbles_decl.fail2<Unit>("dbCreateTabble4: only tags, folders and extensions are created");
            }
            return withEntities((dd, uid) =>
            {
                byte? r = null, g = null, b = null;
                int? error = null, noAuth = null;
                string errFshName = null;
                // The current user creates for himself, so his name is also the owner argument. An
                // absent confidentiality level goes as null; ParWorkspace sends 1 and anything
                // else 0.
                List<Db.createTabbleResult> rows = dd.createTabble(uid.udUserName, uid.udPassword, uid.udUserName, tagName, fshName, fshPath, fshMachineName, extExt,
                    confidLevel == null ? (int?)null : confidLevel.Value, idColor, parent.IsParWorkspace ? 1 : 0,
                    ref r, ref g, ref b, ref error, ref errFshName, ref noAuth).ToList();
                Misc.failIfNoAuth(noAuth);
                // A missing error code counts as 0. It, and any code not listed, falls through to
                // CtrOk.
                switch (error.GetValueOrDefault())
                {
                    case 1: return createTabbleRes.CtrUtenteTargetNonTrovatoInOrganiz;
                    case 2: return createTabbleRes.CtrVoleviCrearePerAltriMaNonSeiSuperv;
                    case 3: return createTabbleRes.CtrNonHaiPermessiDiCreareTabble;
                    case 4: return createTabbleRes.CtrEsisteGiaTag;
                    case 5: return createTabbleRes.NewCtrEsisteGiaFshortcut(errFshName);
                    case 6: return createTabbleRes.CtrEsisteGiaExt;
                }
                // First takes the first returned row. The colour comes from the r, g, b outputs, 0
                // where missing, with no name.
                return createTabbleRes.NewCtrOk(Tuple.Create(tabbleOfCreateTabbleRow(rows.First()), new color(r.GetValueOrDefault(), g.GetValueOrDefault(), b.GetValueOrDefault(), null)));
            });
        }
    }

    /// <summary>The user's tag that stands for the confidentiality level, if he has one.</summary>
    internal sealed class TagOfConfidLevelWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpOption<phTabble>>>
    {
        public int confidLevel;

        internal TagOfConfidLevelWorkflow(int confidLevel)
        {
            this.confidLevel = confidLevel;
        }

        public override FSharpAsync<FSharpOption<phTabble>> Invoke(Unit unitVar)
        {
            return withEntities((dd, uid) =>
            {
                int? noAuth = null, tagIdOwner = null, idTag = null, idTabble = null;
                string tagName = null;
                dd.getTagsOfConfidLevel(uid.udUserName, uid.udPassword, ref noAuth, false, confidLevel, ref tagName, ref tagIdOwner, ref idTag, ref idTabble);
                Misc.failIfNoAuth(noAuth);
                // No tag name means the level has no tag, so the answer is None. Otherwise it is
                // the tag as a tabble, with owner 0 when missing.
                return tagName == null ? null : FSharpOption<phTabble>.Some(tabbleOfTag(new phTag(tagName, tagIdOwner.GetValueOrDefault())));
            });
        }
    }

    // ---- tabbles and their parents ----

    /// <summary>The tabbles the user sees, the workspace aside, with their names and colours.</summary>
    internal sealed class VisibleLogicalTabblesWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpList<FSharpOption<logicalTabbleWithInitData>>>>
    {
        public bool includeSubords;
        public sortMode sort;
        public bool toplevel;

        internal VisibleLogicalTabblesWorkflow(bool includeSubords, sortMode sort, bool toplevel)
        {
            this.includeSubords = includeSubords;
            this.sort = sort;
            this.toplevel = toplevel;
        }

        public override FSharpAsync<FSharpList<FSharpOption<logicalTabbleWithInitData>>> Invoke(Unit unitVar)
        {
            // @sort is sortMode's numeric Tag, and @outputTabblesWithInitData is always sent true
            // here.
            var pars = new[]
            {
                parIn("@sort", sort.Tag),
                parIn("@topLevelOnly", toplevel),
                parIn("@outputTabblesWithInitData", true),
                parIn("@includeTagsOfSubordUsers", includeSubords)
            };
            // Unlike UiInitTabbleDataComputation, rows that give None are kept here, so the list
            // has one entry per row.
            return procOfUser("getLogicalTabblesVisibleToUserExceptWorkspaceWithInitData", "getTabblesVisibleToUserExceptWs", pars, res =>
                ret(ListModule.OfSeq(res.tables.SelectMany(t => t.Rows.Cast<DataRow>()).Select(sqlServerInterop.tabbleInitDataOfDataRow))));
        }
    }

    /// <summary>The tags the tabble stands directly under.</summary>
    internal sealed class TagsParentOfTabbleWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpList<phTag>>>
    {
        public phTabble ak;

        internal TagsParentOfTabbleWorkflow(phTabble ak)
        {
            this.ak = ak;
        }

        public override FSharpAsync<FSharpList<phTag>> Invoke(Unit unitVar)
        {
            // Parents that are not tags drop out.
            return bindAsync(getLogicalTabblesParentsOfLogicalTabble2(ak, Misc.getUid()), parents => ret(tagsOfTabbles(parents)));
        }
    }

    /// <summary>The tabbles the tabble stands directly under.</summary>
    internal sealed class LogicalTabblesParentsWorkflow<a> : FSharpFunc<Unit, FSharpAsync<FSharpList<phTabble>>>
    {
        public phTabble ak;
        public a uid;

        internal LogicalTabblesParentsWorkflow(phTabble ak, a uid)
        {
            this.ak = ak;
            this.uid = uid;
        }

        public override FSharpAsync<FSharpList<phTabble>> Invoke(Unit unitVar)
        {
            // The parents come back as tables that phTabbleOfDataTables turns into tabbles.
            return procOfUser("getLogicalTabblesParentsOfLogicalTabble2", "getLogicalTabblesParentsOfLogicalTabble", new[] { parTabbles("@ak", new[] { ak }) }, res =>
                sqlServerInterop.phTabbleOfDataTables(res.tables));
        }
    }

    /// <summary>The name, colour and parents of the tabble as they now stand in the database.</summary>
    internal sealed class OnAksModifiedWorkflow : FSharpFunc<Unit, FSharpAsync<onAksModifiedInDbUpdateDesktopAndFpsData>>
    {
        public phTabble ak;

        internal OnAksModifiedWorkflow(phTabble ak)
        {
            this.ak = ak;
        }

        public override FSharpAsync<onAksModifiedInDbUpdateDesktopAndFpsData> Invoke(Unit unitVar)
        {
            // The tabble is the only element of the list, so the first entry of the answer, if
            // any, is its data.
            FSharpAsync<FSharpList<logicalTabbleWithInitData>> initData = uiInitOrUpdateTabbleElementGetData(Misc.gShowTagsOfSubordinateUsers, "onAksModifiedInDbUpdateDesktopAndFpsGetData", FSharpList<phTabble>.Cons(ak, FSharpList<phTabble>.Empty));
            return bindAsync(initData, datas =>
                bindAsync(getLogicalTabblesParentsOfLogicalTabble2(ak, Misc.getUid()), parents =>
                    ret(new onAksModifiedInDbUpdateDesktopAndFpsData(datas.IsEmpty ? null : FSharpOption<logicalTabbleWithInitData>.Some(datas.Head), parents))));
        }
    }

    internal sealed class TabbleIsInDbWorkflow : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public phTabble ak;

        internal TabbleIsInDbWorkflow(phTabble ak)
        {
            this.ak = ak;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            // Anything other than a true bool, DBNull included, answers false.
            return procOfUser("tabbleIsInDb", "tabbleIsInDb", new[] { parTabbles("@ak", new[] { ak }), parOut("@isInDb", false) }, res =>
                ret(outValue(res, "@isInDb") is bool isInDb && isInDb));
        }
    }

    /// <summary>
    /// Every way up from the tabble to the desktop. Each path in fr runs from the tabble to the
    /// tabble most recently reached; a path whose last tabble has no parent is complete. A parent
    /// already on the path is not followed again, so cycles end.
    /// </summary>
    internal sealed class AllPathsToDesktopRecWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpList<FSharpList<phTabble>>>>
    {
        /// <summary>
        /// fr is the list of unfinished paths, each running from the tabble upward. pathsFound
        /// collects the finished ones, newest first.
        /// </summary>
        public FSharpList<FSharpList<phTabble>> fr;
        public FSharpList<FSharpList<phTabble>> pathsFound;
        public userData uid;

        internal AllPathsToDesktopRecWorkflow(FSharpList<FSharpList<phTabble>> fr, FSharpList<FSharpList<phTabble>> pathsFound, userData uid)
        {
            this.fr = fr;
            this.pathsFound = pathsFound;
            this.uid = uid;
        }

        public override FSharpAsync<FSharpList<FSharpList<phTabble>>> Invoke(Unit unitVar)
        {
            // Base case: with no path left to extend, pathsFound is complete.
            if (fr.IsEmpty)
            {
                return ret(pathsFound);
            }
            FSharpList<phTabble> path = fr.Head;
            // Last walks the F# list, so each step costs the length of the path.
            phTabble last = path.Last();
            return bindAsync(getLogicalTabblesParentsOfLogicalTabble2(last, uid), parents =>
            {
                // Parents already on this path are skipped, which ends cycles: if A's parent is B
                // and B's parent is A, the path [A, B] ends because A is already on it.
                var next = parents.Where(p => !path.Contains(p)).ToList();
                if (next.Count == 0)
                {
                    // Recursion goes through getAllPathsFromAkToDesktopRec. Each unfinished path
                    // costs one database call per step.
                    return getAllPathsFromAkToDesktopRec(fr.Tail, FSharpList<FSharpList<phTabble>>.Cons(path, pathsFound), uid);
                }
                // Extended paths go before the rest of fr, so the search goes deep first. Trace: A
                // has parents B and C, and B has parent D. [[A]] becomes [[A,B],[A,C]], then
                // [[A,B,D],[A,C]]. [A,B,D] is finished, then [A,C], so pathsFound ends as
                // [[A,C],[A,B,D]].
                FSharpList<FSharpList<phTabble>> longer = ListModule.OfSeq(next.Select(p => ListModule.OfSeq(path.Concat(new[] { p }))));
                return getAllPathsFromAkToDesktopRec(ListModule.Append(longer, fr.Tail), pathsFound, uid);
            });
        }
    }

    internal sealed class AllPathsToDesktopWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpList<FSharpList<phTabble>>>>
    {
        public phTabble ak;

        internal AllPathsToDesktopWorkflow(phTabble ak)
        {
            this.ak = ak;
        }

        public override FSharpAsync<FSharpList<FSharpList<phTabble>>> Invoke(Unit unitVar)
        {
            // The search starts from the single path [ak] with nothing found.
            FSharpList<FSharpList<phTabble>> start = FSharpList<FSharpList<phTabble>>.Cons(FSharpList<phTabble>.Cons(ak, FSharpList<phTabble>.Empty), FSharpList<FSharpList<phTabble>>.Empty);
            return getAllPathsFromAkToDesktopRec(start, FSharpList<FSharpList<phTabble>>.Empty, Misc.getUid());
        }
    }

    /// <summary>Takes the tabble out of the parent tags; a shared tag may not be moved.</summary>
    internal sealed class RemoveParentsOfAkWorkflow : FSharpFunc<Unit, FSharpAsync<removeParentsResult>>
    {
        public FSharpList<phTag> parents;
        public phTabble ak;

        internal RemoveParentsOfAkWorkflow(FSharpList<phTag> parents, phTabble ak)
        {
            this.parents = parents;
            this.ak = ak;
        }

        public override FSharpAsync<removeParentsResult> Invoke(Unit unitVar)
        {
            // The parent tags go as tag tabbles. @error 1 means a shared tag may not be moved, and
            // anything else is success.
            var pars = new[] { parTabbles("@parents", parents.Select(tabbleOfTag)), parTabbles("@ak", new[] { ak }), parOut("@error", 0) };
            return procOfUser("dbRemoveParentsOfAk", "removeParentsOfAk", pars, res =>
                ret(outInt(res, "@error") == 1 ? removeParentsResult.RemoveParentsCannotMoveSharedTags : removeParentsResult.RemoveParentsOk));
        }
    }

    /// <summary>
    /// Puts the tabble under the tag. The procedure's error tells why it refused: 1 the tabble is
    /// gone, 2 the tag is gone, 3 a shared tag may not be moved.
    /// </summary>
    internal sealed class AddParentToAkWorkflow : FSharpFunc<Unit, FSharpAsync<addParentResult>>
    {
        public phTag ltagParentDest;
        public phTabble ak;

        internal AddParentToAkWorkflow(phTag ltagParentDest, phTabble ak)
        {
            this.ltagParentDest = ltagParentDest;
            this.ak = ak;
        }

        public override FSharpAsync<addParentResult> Invoke(Unit unitVar)
        {
            // The parent goes by name and owner, and the child as a one-row tabble table.
            var pars = new[] { parIn("@parentName", ltagParentDest.pgName), parIn("@parentIdOwner", ltagParentDest.pgIdOwner), parTabbles("@ak", new[] { ak }), parOut("@error", 0) };
            return procOfUser("dbAddParentToAkE", "addParentToAk", pars, res =>
            {
                switch (outInt(res, "@error"))
                {
                    case 1: return ret(addParentResult.ChildDoesNotExist);
                    case 2: return ret(addParentResult.ParentDoesNotExist);
                    case 3: return ret(addParentResult.CannotMoveSharedTags);
                    default: return ret(addParentResult.AddParentOk);
                }
            });
        }
    }

    /// <summary>The tags a moved tabble stood under, the destination aside.</summary>
    internal static FSharpList<phTag> oldParentsOf(akAndParent akChild, phTag ltagParentDest)
    {
        IEnumerable<phTag> parents;
        // LpSingleLab gives its one tag and ListParent the tags among its tabbles; any other case
        // gives none. The destination is then taken out, so a tabble under X and Y that moves to Y
        // leaves only X.
        switch (akChild.apParent)
        {
            case labParentsForMoving.LpSingleLab single:
                parents = new[] { single.Item };
                break;
            case labParentsForMoving.ListParent list:
                parents = tagsOfTabbles(list.Item);
                break;
            default:
                parents = new phTag[0];
                break;
        }
        return ListModule.OfSeq(parents.Where(p => !p.Equals(ltagParentDest)));
    }

    /// <summary>Takes a moved tabble out of the tags it stood under before.</summary>
    internal sealed class RemoveParentFromAkWorkflow : FSharpFunc<Unit, FSharpAsync<removeParentsResult>>
    {
        public phTag ltagParentDest;
        public userData uid;
        public akAndParent akChild;

        internal RemoveParentFromAkWorkflow(phTag ltagParentDest, userData uid, akAndParent akChild)
        {
            this.ltagParentDest = ltagParentDest;
            this.uid = uid;
            this.akChild = akChild;
        }

        public override FSharpAsync<removeParentsResult> Invoke(Unit unitVar)
        {
            return dbRemoveParentsOfAk(oldParentsOf(akChild, ltagParentDest), akChild.Tabble, uid);
        }
    }

    /// <summary>The parents a moved tabble lost: those it stood under before the move.</summary>
    internal sealed class CurrentParentsWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpList<phTabble>>>
    {
        public FSharpList<phTabble> curParents;

        internal CurrentParentsWorkflow(FSharpList<phTabble> curParents)
        {
            this.curParents = curParents;
        }

        public override FSharpAsync<FSharpList<phTabble>> Invoke(Unit unitVar)
        {
            // No database call: the parents known before the move are the answer.
            return AsyncPrimitives.MakeAsync(new SucceedWithSytador(curParents));
        }
    }

    /// <summary>
    /// Moves or copies one tabble under the destination tag. A tabble that stands on a path from
    /// the destination up to the desktop would end up under itself, so it is neither moved nor
    /// copied. A move first takes the tabble out of the tags it stood under.
    /// </summary>
    internal sealed class DelayedMoveOrCopy : FSharpFunc<akAndParent, FSharpAsync<moveOrCopyTabblesResult>>
    {
        public phTag ltagParentDest;
        public userData uid;
        public bool move;
        public phTabble akParent;
        /// <summary>
        /// The paths from the destination tabble up to the desktop, used to refuse a move that
        /// would form a cycle.
        /// </summary>
        public FSharpList<FSharpList<phTabble>> pathsFromParentToRoot;

        internal DelayedMoveOrCopy(phTag ltagParentDest, userData uid, bool move, phTabble akParent, FSharpList<FSharpList<phTabble>> pathsFromParentToRoot)
        {
            this.ltagParentDest = ltagParentDest;
            this.uid = uid;
            this.move = move;
            this.akParent = akParent;
            this.pathsFromParentToRoot = pathsFromParentToRoot;
        }

        public override FSharpAsync<moveOrCopyTabblesResult> Invoke(akAndParent akChild)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<moveOrCopyTabblesResult>>.FromConverter(unitVar =>
            {
                // A child on any path from the destination up to the desktop would become its own
                // ancestor. Example: A has child B and B has child D. Moving A under D finds A on
                // D's path [D, B, A] and answers MocrParentDoesNotExistAnymore without touching
                // the database.
                if (pathsFromParentToRoot.Any(path => path.Contains(akChild.Tabble)))
                {
                    return AsyncPrimitives.MakeAsync(new ReturnMoveFailedOutcome(moveOrCopyTabblesResult.MocrParentDoesNotExistAnymore));
                }
                FSharpList<phTag> oldParents = oldParentsOf(akChild, ltagParentDest);
                // A move that has old parents besides the destination removes them first, then
                // adds the destination. A copy, or a move with nothing to leave, only adds.
                if (move && !oldParents.IsEmpty)
                {
                    // The old parents as tabbles, kept so the result can report them as the
                    // parents the tabble lost.
                    FSharpList<phTabble> curParents = ListModule.OfSeq(oldParents.Select(tabbleOfTag));
                    return AsyncPrimitives.MakeAsync(new BindRemoveParentsResult(RemoveParentFromAk(ltagParentDest, uid, akChild, null), new AddParentAfterRemoveHandler(ltagParentDest, uid, akChild, curParents)));
                }
                // dbAddParentToAkE receives only the user's id, not the whole userData.
                return AsyncPrimitives.MakeAsync(new BindAddParentResult(dbAddParentToAkE(ltagParentDest, akChild.Tabble, uid.udUid), new AddParentResultHandler2(akChild)));
            }));
        }
    }

    /// <summary>After a copy: the tabble stands under the new parent and lost none.</summary>
    internal sealed partial class AddParentResultHandler2
    {
        internal AddParentResultHandler2(akAndParent akChild)
        {
            this.akChild = akChild;
        }

        public override FSharpAsync<moveOrCopyTabblesResult> Invoke(addParentResult addRes)
        {
            // Tags 1 to 3 of addParentResult map onto the moveOrCopy cases with the same numbers.
            // AddParentOk becomes a moved result describing a copy.
            switch (addRes.Tag)
            {
                case addParentResult.Tags.ChildDoesNotExist:
                    return AsyncPrimitives.MakeAsync(new ReturnAddParentOutcome(moveOrCopyTabblesResult.MocrChildDoesNotExistAnymore));
                case addParentResult.Tags.ParentDoesNotExist:
                    return AsyncPrimitives.MakeAsync(new ReturnAddParentOutcome(moveOrCopyTabblesResult.MocrParentDoesNotExistAnymore));
                case addParentResult.Tags.CannotMoveSharedTags:
                    return AsyncPrimitives.MakeAsync(new ReturnAddParentOutcome(moveOrCopyTabblesResult.MocrCannotMoveSharedTags));
                default:
                    return AsyncPrimitives.MakeAsync(new ReturnMoveCompletedOutcome(moveOrCopyTabblesResult.NewMocrTabbleMoved(new tabbleMovedInfo(akChild.Tabble, true, false, FSharpList<phTabble>.Empty))));
            }
        }
    }

    /// <summary>Hands the results of the children on unchanged.</summary>
    internal sealed class ReturnResultListFunc : FSharpFunc<FSharpList<moveOrCopyTabblesResult>, FSharpAsync<FSharpList<moveOrCopyTabblesResult>>>
    {
        public override FSharpAsync<FSharpList<moveOrCopyTabblesResult>> Invoke(FSharpList<moveOrCopyTabblesResult> results)
        {
            return ret(results);
        }

        internal static readonly ReturnResultListFunc Instance = new ReturnResultListFunc();
    }

    internal sealed class BindResultList : FSharpFunc<AsyncActivation<FSharpList<moveOrCopyTabblesResult>>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<moveOrCopyTabblesResult>> computation;
        public FSharpFunc<FSharpList<moveOrCopyTabblesResult>, FSharpAsync<FSharpList<moveOrCopyTabblesResult>>> binder;

        internal BindResultList(FSharpAsync<FSharpList<moveOrCopyTabblesResult>> computation, FSharpFunc<FSharpList<moveOrCopyTabblesResult>, FSharpAsync<FSharpList<moveOrCopyTabblesResult>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<moveOrCopyTabblesResult>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Moves (move true) or copies the tabbles under the tag, all of them in one transaction, and
    /// tells for each what happened.
    /// </summary>
    public static FSharpAsync<FSharpList<moveOrCopyTabblesResult>> moveOrCopyTabbles(FSharpList<akAndParent> aksChild, phTag ltagParentDest, userData uid, bool move)
    {
        // Delay means nothing starts, the transaction included, until the returned async runs.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new TransactionalMoveOrCopy(aksChild, ltagParentDest, uid, move));
    }

    /// <summary>The tabbles of the item: its tags and the tabble of its file extension.</summary>
    internal sealed partial class TagsToSytadorMapper
    {
        public override FSharpAsync<FSharpList<phTabble>> Invoke(FSharpList<phTag> tags)
        {
            // Each tag becomes a tag tabble. A file that is not a folder also gets the tabble of
            // its extension.
            IEnumerable<phTabble> tabbles = tags.Select(tabbleOfTag);
            if (ltaggable is ctInDbFormat.CtFile file && !file.Item.fiIsDir)
            {
                // Example: C:\a\report.PDF gives "PDF", owned by the current user, with its case
                // kept. A file with no extension gets no extension tabble.
                string ext = extensionWithoutDot(file.Item.fiPath);
                if (ext != "")
                {
                    tabbles = tabbles.Concat(new[] { phTabble.NewPtw(physicalTabbleWhere.NewPtwExtensionIs(logicalFileType.NewLftFile(new logicalExt(ext, Misc.getUid().udUid)))) });
                }
            }
            return AsyncPrimitives.MakeAsync(new SucceedWithSytador(ListModule.OfSeq(tabbles)));
        }
    }

    /// <summary>The procedure already merges the item's tags with their data, so the answer stands as read.</summary>
    internal sealed partial class CtInfoAfterLoad
    {
        public override FSharpAsync<ctInfo> Invoke(ctInfo ci)
        {
            return AsyncPrimitives.MakeAsync(new SucceedWithCtInfo(ci));
        }
    }

    public static FSharpAsync<FSharpList<phTabble>> getLogicalTabblesOfLogicalTaggableIncludingFextension<a>(ctInDbFormat ct, a uid)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LogicalSytadorFetcher(ct));
    }

    public static FSharpAsync<ctInfo> getTabblesOfCtIncludingFextensionWithData2<a>(string debugCaller, ctInDbFormat ct, a uid)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DebugCaptureCtAsync(debugCaller, ct));
    }

    public static FSharpAsync<Unit> setUrlDescription(logicalUrl lu, string desc)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DeleteUrlDescriptionAsync(lu, desc));
    }

    public static FSharpAsync<Unit> setGenDescription(logicalGeneric lg, string desc)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SetGenDescriptionRequest(lg, desc));
    }

    // ---- deleting tabbles ----

    internal static FSharpAsync<Tuple<int, int?>> deleteRulesForTabble_multipleCtRemoval_and_delete_categories_with_0_rules(userData uid, phTabble akToDel)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DeleteWithContext(uid, akToDel));
    }

    /// <summary>
    /// Deletes one tabble with its rules, in a transaction, and adds it to the running count and
    /// lists of the deletion of many.
    /// </summary>
    public static FSharpAsync<Tuple<int, FSharpList<phTabble>, FSharpList<phTabble>, FSharpList<phTabble>>> delete_one_tabble(
        userData uid, phTabble akToDel, int rulesDeleted, FSharpList<phTabble> notEliminatiPerPermessiInsuff, FSharpList<phTabble> notEliminatiCannotDeleteInGeneral, FSharpList<phTabble> eliminati)
    {
        // The transaction covers deleting this one tabble. The counts and lists passed in come
        // back extended, so a caller can chain the deletion of many tabbles.
        return execInTransactionAsync(FSharpFunc<Unit, FSharpAsync<Tuple<int, FSharpList<phTabble>, FSharpList<phTabble>, FSharpList<phTabble>>>>.FromConverter(unitVar =>
            DeleteRuleWorkflow(uid, akToDel, rulesDeleted, notEliminatiPerPermessiInsuff, notEliminatiCannotDeleteInGeneral, eliminati)));
    }

    /// <summary>
    /// Whether the tabble may be deleted: not the workspace, computer or favorites tag, not a drive
    /// that is ready, not one of the built-in web-link, tagged and folder tabbles, and an
    /// extension tabble only while the extension stands in the database.
    /// </summary>
    internal sealed partial class TableUserRunner
    {
        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            if (Table is phTabble.PhysicalSetCase set)
            {
                switch (set.Item)
                {
                    case physicalTabbleSet.PtsTag tag:
                        // The three built-in tags may never be deleted; every other tag may.
                        bool special = tag.Item.Equals(uid.udWorkspaceTag) || tag.Item.Equals(uid.udComputerTag) || tag.Item.Equals(uid.udFavoritesTag);
                        return special ? AsyncPrimitives.MakeAsync(ReturnFalseAlt.Instance) : AsyncPrimitives.MakeAsync(ReturnTrue.Instance);
                    case physicalTabbleSet.PtsFolder folder:
                        // For a folder tabble CheckFolderDelayAsync decides, and TryWithBoolAsync
                        // wraps it for failure.
                        return AsyncPrimitives.MakeAsync(new TryWithBoolAsync(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CheckFolderDelayAsync(folder.Item))));
                    default:
                        // Any other set tabble, such as the web-link or tagged tabble, answers
                        // false.
                        return AsyncPrimitives.MakeAsync(ReturnFalseAlt2.Instance);
                }
            }
            // An extension tabble asks the database whether the extension exists. Any other filter
            // answers false.
            if (((phTabble.PhysicalWhereCase)Table).Item is physicalTabbleWhere.PtwExtensionIs ext && ext.Item is logicalFileType.LftFile file)
            {
                return sqlServerInterop.ccr_toDel(new ExtensionExistsProvider(file.Item));
            }
            return AsyncPrimitives.MakeAsync(ReturnFalseAlt3.Instance);
        }
    }

    /// <summary>A failed check is logged and the tabble counts as one that may not be deleted.</summary>
    internal static FSharpAsync<bool> onCanDeleteCheckError(Exception x)
    {
        myLog.logPrint("si_può_eliminare: the check failed: " + Tabbles_decl.stringOfException(x), null, false);
        // The check answers false, so a failed check never lets the deletion go ahead.
        return AsyncPrimitives.MakeAsync(ReturnFalseResult.Instance);
    }

    /// <summary>Names the disk, or creates the folder tabble of its root with the name; true when it was created.</summary>
    internal sealed class UpdateShortcutNameAction : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public string name;
        public string machineName;
        public string path;
        public Db.tabblesEntities Connection;
        public userData uid;

        internal UpdateShortcutNameAction(string name, string machineName, string path, Db.tabblesEntities connection, userData uid)
        {
            this.name = name;
            this.machineName = machineName;
            this.path = path;
            this.Connection = connection;
            this.uid = uid;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            int? noAuth = null;
            bool? created = null;
            // A null created counts as false.
            Connection.updateNameOfDiskOrCreateNewFshortcut(name, machineName, path, uid.udUserName, uid.udPassword, ref noAuth, ref created);
            Misc.failIfNoAuth(noAuth);
            return AsyncPrimitives.MakeAsync(new BoolResultWrapper22(created.GetValueOrDefault()));
        }
    }

    // ---- folders watched for automatic tagging ----

    internal sealed class FoldersToWatchWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpList<logicalFolderToWatch>>>
    {
        public userData uid;
        public bool exclude;

        internal FoldersToWatchWorkflow(userData uid, bool exclude)
        {
            this.uid = uid;
            this.exclude = exclude;
        }

        public override FSharpAsync<FSharpList<logicalFolderToWatch>> Invoke(Unit unitVar)
        {
            return withEntities((dd, ud) =>
            {
                int? noAuth = null;
                // The credentials come from the uid field, not from the context's current user.
                // The exclude flag chooses between the excluded list and the watched list.
                var rows = dd.getFoldersToWatchOrExcludeFromAutoTagging(exclude, uid.udUserName, uid.udPassword, ref noAuth).ToList();
                Misc.failIfNoAuth(noAuth);
                // Each row becomes its path, machine name and id, in row order.
                return ListModule.OfSeq(rows.Select(r => new logicalFolderToWatch(r.path, r.machineName, r.id)));
            });
        }
    }

    /// <summary>The uncached read of the watched folders, for the cache in Caching.QueryCache.</summary>
    internal sealed class FoldersToWatchFetcher : FSharpFunc<Tuple<userData, bool>, FSharpAsync<FSharpList<logicalFolderToWatch>>>
    {
        public override FSharpAsync<FSharpList<logicalFolderToWatch>> Invoke(Tuple<userData, bool> key)
        {
            // Item1 is the user and Item2 the exclude flag, the key the cache stores the answer
            // under.
            return getFoldersToWatchOrExcludeFromAutoTagging_SLOW2(key.Item1, key.Item2);
        }

        internal static readonly FoldersToWatchFetcher Instance = new FoldersToWatchFetcher();
    }

    internal sealed class DeleteFolderToWatchWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public logicalFolderToWatch lft;

        internal DeleteFolderToWatchWorkflow(logicalFolderToWatch lft)
        {
            this.lft = lft;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return withEntities<Unit>((dd, uid) =>
            {
                // The folder is found by its id alone.
                dd.deleteFolderToWatchOrExclude(lft.lftId);
                return null;
            });
        }
    }

    /// <summary>Adds the folder of this machine; the procedure's return value is its error, 0 for none.</summary>
    internal sealed class AddFolderToWatchWorkflow : FSharpFunc<Unit, FSharpAsync<addFolderToWatchRes>>
    {
        public string fullLocalPath;
        public bool exclude;

        internal AddFolderToWatchWorkflow(string fullLocalPath, bool exclude)
        {
            this.fullLocalPath = fullLocalPath;
            this.exclude = exclude;
        }

        public override FSharpAsync<addFolderToWatchRes> Invoke(Unit unitVar)
        {
            return withEntities((dd, uid) =>
            {
                int? noAuth = null;
                // The machine is always this one; the procedure's return value is the error code.
                int error = dd.addFolderToWatch(uid.udUserName, uid.udPassword, ref noAuth, fullLocalPath, Environment.MachineName, exclude);
                Misc.failIfNoAuth(noAuth);
                return error == 0 ? addFolderToWatchRes.AftwOk : addFolderToWatchRes.NewAftwError(error);
            });
        }
    }

    /// <summary>Deletes the folder tabble of the path; the answer is the name it had, None when there was none.</summary>
    internal sealed class DeleteFolderWatchingPathWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpOption<string>>>
    {
        public fileInDbFormat lf;

        internal DeleteFolderWatchingPathWorkflow(fileInDbFormat lf)
        {
            this.lf = lf;
        }

        public override FSharpAsync<FSharpOption<string>> Invoke(Unit unitVar)
        {
            return withEntities((dd, uid) =>
            {
                string nameOfFshDeleted = null;
                int? noAuth = null;
                dd.deleteFolderShortcutWithPath(lf.fiPath, lf.fiMachineName, ref nameOfFshDeleted, uid.udUserName, uid.udPassword, ref noAuth);
                Misc.failIfNoAuth(noAuth);
                // A null name means no folder tabble had the path, so the answer is None.
                return nameOfFshDeleted == null ? null : FSharpOption<string>.Some(nameOfFshDeleted);
            });
        }
    }

    // ---- web links ----

    /// <summary>The descriptions of the user's links to the same address.</summary>
    internal sealed class UrlsWithSameUrlAndOwnerWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpList<string>>>
    {
        public string url;

        internal UrlsWithSameUrlAndOwnerWorkflow(string url)
        {
            this.url = url;
        }

        public override FSharpAsync<FSharpList<string>> Invoke(Unit unitVar)
        {
            return withEntities((dd, uid) =>
            {
                int? noAuth = null;
                var rows = dd.getEquivalentUrlDescription(url, uid.udUserName, uid.udPassword, ref noAuth).ToList();
                Misc.failIfNoAuth(noAuth);
                return ListModule.OfSeq(rows.Select(r => r.description));
            });
        }
    }
    // ---- the items of a folder on disk ----

    internal sealed partial class ReturnSnapshotValue
    {
        public FSharpOption<FSharpList<ctInDbFormat>> value;

        internal ReturnSnapshotValue(FSharpOption<FSharpList<ctInDbFormat>> value)
        {
            this.value = value;
        }
    }

    /// <summary>A folder that could not be listed is logged, and the answer is None: no listing.</summary>
    internal static FSharpAsync<FSharpOption<FSharpList<ctInDbFormat>>> onFolderListingError(Exception x)
    {
        myLog.logPrint("listing the items of a folder failed: " + Tabbles_decl.stringOfException(x), null, false);
        // null is None, so the caller sees no listing rather than an empty one.
        return AsyncPrimitives.MakeAsync(new ReturnSnapshotValue(null));
    }

    /// <summary>The files and folders directly in the folder of the shortcut.</summary>
    internal static FSharpAsync<FSharpOption<FSharpList<ctInDbFormat>>> folderShortcutContents(logicalFolderShortcut ff, userData ud, Unit unitVar)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new FolderListingStarter(ff, ud));
    }

    /// <summary>Where a junction or a symbolic link to a folder leads.</summary>
    internal static class ReparsePoint
    {
        /// <summary>
        /// CreateFile cannot open a directory without FILE_FLAG_BACKUP_SEMANTICS. OPEN_EXISTING
        /// never creates anything, and share mode 7 (read, write and delete) lets others keep using
        /// the folder.
        /// </summary>
        private const uint FILE_FLAG_BACKUP_SEMANTICS = 0x02000000;
        private const uint OPEN_EXISTING = 3;
        private const uint FILE_SHARE_READ_WRITE_DELETE = 7;

        [System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
        private static extern Microsoft.Win32.SafeHandles.SafeFileHandle CreateFile(string name, uint access, uint share, IntPtr security, uint creation, uint flags, IntPtr template);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
        private static extern uint GetFinalPathNameByHandle(Microsoft.Win32.SafeHandles.SafeFileHandle handle, System.Text.StringBuilder path, uint size, uint flags);

        /// <summary>The final path of the folder the link leads to; the folder's own path when it cannot be followed.</summary>
        internal static string GetTargetDir(System.IO.DirectoryInfo di)
        {
            // Access 0 opens the folder for querying only. The handle is released when the using
            // block ends, on every return.
            using (var handle = CreateFile(di.FullName, 0, FILE_SHARE_READ_WRITE_DELETE, IntPtr.Zero, OPEN_EXISTING, FILE_FLAG_BACKUP_SEMANTICS, IntPtr.Zero))
            {
                if (handle.IsInvalid)
                {
                    return di.FullName;
                }
                var path = new System.Text.StringBuilder(1024);
                // Flags 0 ask for the normalized drive-letter form. The function returns the
                // length without the terminator, or the size it needs when the buffer is too
                // short; hence the n >= Capacity test. A return of 0 means failure.
                uint n = GetFinalPathNameByHandle(handle, path, (uint)path.Capacity, 0);
                if (n == 0 || n >= path.Capacity)
                {
                    return di.FullName;
                }
                string target = path.ToString();
                // Example: \\?\UNC\server\share\docs becomes \\server\share\docs by dropping the 8
                // characters of the prefix, and \\?\C:\docs becomes C:\docs.
                if (target.StartsWith(@"\\?\UNC\"))
                {
                    return @"\\" + target.Substring(8);
                }
                return target.StartsWith(@"\\?\") ? target.Substring(4) : target;
            }
        }
    }

    // ---- what a file panel shows ----

    /// <summary>
    /// Reads, on the panel's thread, what the panel filters by: the open tabbles and the words of
    /// its search box (a word starting with "-" excludes), and pairs it with the items of the open
    /// folders.
    /// </summary>
    internal sealed partial class FilePanelTupleComputation
    {
        public override FSharpAsync<Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>>> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync(new BindUnitComputation(Tabbles_decl.disp(), FSharpFunc<Unit, FSharpAsync<Tuple<bool, bool, bool, FSharpOption<string>, FSharpList<string>, FSharpList<phTabble>, FSharpList<phTabble>, Tuple<FSharpList<ctInDbFormat>, bool, bool, bool, bool, bool, bool, Tuple<FSharpList<string>, FSharpList<string>>>>>>.FromConverter(unitVar2 =>
            {
                // Takes the CurrentTab of each open tab, read on the panel's thread as the
                // controls need.
                List<phTabble> open = FilePanel.ats.Select(a => a.atdAt.CurrentTab).ToList();
                List<physicalTabbleSet> sets = open.OfType<phTabble.PhysicalSetCase>().Select(t => t.Item).ToList();
                List<physicalTabbleWhere> wheres = open.OfType<phTabble.PhysicalWhereCase>().Select(t => t.Item).ToList();
                // Only tag tabbles go in tags. PtwDoesNotHaveTag filters become tag tabbles in
                // tagsNeg.
                FSharpList<phTabble> tags = ListModule.OfSeq(open.Where(t => t is phTabble.PhysicalSetCase set && set.Item.IsPtsTag));
                FSharpList<phTabble> tagsNeg = ListModule.OfSeq(wheres.OfType<physicalTabbleWhere.PtwDoesNotHaveTag>().Select(w => tabbleOfTag(w.Item1)));
                bool folderShortcutIsOpenOnClient = sets.Any(t => t.IsPtsFolder);
                bool isUrlIsOpen = sets.Any(t => t.IsPtsIsUrl);
                bool isTaggedIsOpen = sets.Any(t => t.IsPtsIsTagged);
                bool isAFolderIsOpen = wheres.OfType<physicalTabbleWhere.PtwExtensionIs>().Any(w => w.Item.IsLftFolder);
                bool isNotAFolderIsOpen = wheres.OfType<physicalTabbleWhere.PtwExtensionIsNot>().Any(w => w.Item.IsLftFolder);
                bool isNotTaggedIsOpen = wheres.Any(w => w.IsPtwIsNotTagged);
                bool isNotUrlIsOpen = wheres.Any(w => w.IsPtwIsNotAnUrl);
                // Only the first positive extension is kept, but every negative extension is.
                string extName = wheres.OfType<physicalTabbleWhere.PtwExtensionIs>().Select(w => w.Item).OfType<logicalFileType.LftFile>().Select(f => f.Item.lfeExt).FirstOrDefault();
                FSharpList<string> negExts = ListModule.OfSeq(wheres.OfType<physicalTabbleWhere.PtwExtensionIsNot>().Select(w => w.Item).OfType<logicalFileType.LftFile>().Select(f => f.Item.lfeExt));
                // Words are split on spaces with empty ones dropped, and a null text counts as
                // empty.
                string[] words = (FilePanel.txt_search.Text ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // A word that passes DefaultPatternTest and does not start with "-" is a positive
                // pattern, and name-contains filters add their texts. Example: "tax -draft" puts
                // "tax" here when DefaultPatternTest accepts it.
                FSharpList<string> positivi = ListModule.OfSeq(words.Where(w => DefaultPatternTest.Instance.Invoke(w) && !w.StartsWith("-"))
                    .Concat(wheres.OfType<physicalTabbleWhere.PtwTaggableNameContains>().Select(w => w.Item1)));
                // A word that passes OptionPatternTest loses its first character, so "-draft"
                // becomes "draft".
                FSharpList<string> patternsNeg = ListModule.OfSeq(words.Where(w => OptionPatternTest.Instance.Invoke(w)).Select(w => w.Substring(1)));
                // The folder listing is delayed; BindComputation starts it only after the values
                // above have been read.
                FSharpAsync<FSharpList<ctInDbFormat>> ctsFromFolder = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new FolderListComputation(ctsFromFolderFilteredWithPattern));
                var build = new BuildResultTupleAsync(tags, tagsNeg, folderShortcutIsOpenOnClient, isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen, isNotUrlIsOpen,
                    extName == null ? null : FSharpOption<string>.Some(extName), negExts, positivi, patternsNeg);
                return AsyncPrimitives.MakeAsync(new BindComputation(ctsFromFolder, build));
            })));
        }
    }

    // ---- the suggested tabbles of a file panel ----

    internal sealed class IsErrorParameter : FSharpFunc<SqlParameter, bool>
    {
        public override bool Invoke(SqlParameter pa)
        {
            return string.Equals(pa.ParameterName, "@error");
        }

        internal static readonly IsErrorParameter Instance = new IsErrorParameter();
    }

    internal sealed class IsErrorPathTooLongParameter : FSharpFunc<SqlParameter, bool>
    {
        public override bool Invoke(SqlParameter pa)
        {
            return string.Equals(pa.ParameterName, "@errorPathTooLong");
        }

        internal static readonly IsErrorPathTooLongParameter Instance = new IsErrorPathTooLongParameter();
    }

    /// <summary>A command that ran out of time (SQL Server reports it as number -2) may be tried again.</summary>
    internal sealed class IsSqlTimeoutException : FSharpFunc<Exception, bool>
    {
        public override bool Invoke(Exception e)
        {
            // Number -2 is the one this check lets through as a timeout.
            return e is SqlException sqlException && sqlException.Number == -2;
        }

        internal static readonly IsSqlTimeoutException Instance = new IsSqlTimeoutException();
    }

    internal sealed class WrapOkResult : FSharpFunc<sqlServerInterop.suggestedTabblesAndCts1, FSharpAsync<computeSuggestedTabblesResult>>
    {
        public override FSharpAsync<computeSuggestedTabblesResult> Invoke(sqlServerInterop.suggestedTabblesAndCts1 sugg)
        {
            return ret(computeSuggestedTabblesResult.NewCsreOk(sugg));
        }

        internal static readonly WrapOkResult Instance = new WrapOkResult();
    }

    internal sealed class BindSuggestedTabbles : FSharpFunc<AsyncActivation<computeSuggestedTabblesResult>, AsyncReturn>
    {
        public FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1> computation;
        public FSharpFunc<sqlServerInterop.suggestedTabblesAndCts1, FSharpAsync<computeSuggestedTabblesResult>> binder;

        internal BindSuggestedTabbles(FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1> computation, FSharpFunc<sqlServerInterop.suggestedTabblesAndCts1, FSharpAsync<computeSuggestedTabblesResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<computeSuggestedTabblesResult> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    internal sealed class TryFinallyWithCompensation : FSharpFunc<AsyncActivation<computeSuggestedTabblesResult>, AsyncReturn>
    {
        public FSharpAsync<computeSuggestedTabblesResult> computation;
        public FSharpFunc<Unit, Unit> compensation;

        internal TryFinallyWithCompensation(FSharpAsync<computeSuggestedTabblesResult> computation, FSharpFunc<Unit, Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override AsyncReturn Invoke(AsyncActivation<computeSuggestedTabblesResult> ctxt)
        {
            return AsyncPrimitives.TryFinally(ctxt, computation, compensation);
        }
    }

    /// <summary>
    /// A path too long for its column (SQL Server error 8152, data would be truncated) is the
    /// answer CsreSomeInputPathTooLong; any other failure is raised again with its stack trace.
    /// </summary>
    internal static FSharpAsync<computeSuggestedTabblesResult> suggestedTabblesOfException(Exception x)
    {
        // 8152 is the truncation error, so only that failure becomes an answer, carrying the
        // server's message.
        if (x is SqlException sqlException && sqlException.Number == 8152)
        {
            return ret(computeSuggestedTabblesResult.NewCsreSomeInputPathTooLong(sqlException.Message));
        }
        // Capture and Throw keep the original stack trace. The return after it is never reached,
        // but the compiler needs it.
        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(x).Throw();
        return null;
    }

    /// <summary>A table parameter with one row per string.</summary>
    internal static sqlServerInterop.param parStrings(string name, IEnumerable<string> strings)
    {
        return parTable(name, dt =>
        {
            // One column, with one row per string in order. An empty list gives no rows.
            sqlServerInterop.datatableAddColumnsForString(dt);
            foreach (string str in strings)
            {
                dt.Rows.Add(str);
            }
        });
    }

    /// <summary>A table parameter with one row per tabble, in the layout of objArrOfServerTabble.</summary>
    internal static sqlServerInterop.param parServerTabbles(string name, IEnumerable<phTabble> aks)
    {
        return parTable(name, dt =>
        {
            sqlServerInterop.datatableAddColumnsForServerTabble(dt);
            int i = 0;
            foreach (phTabble ak in aks)
            {
                // Rows use objArrOfServerTabble with a running index, a different layout from
                // parTabbles.
                dt.Rows.Add(sqlServerInterop.objArrOfServerTabble(i, ak));
                i++;
            }
        });
    }

    /// <summary>
    /// The suggested tabbles and the items of the open tabbles, asked of the database with every
    /// filter of the panel. A command that runs out of time is tried again; a path too long for the
    /// database is an answer.
    /// </summary>
    internal static FSharpAsync<computeSuggestedTabblesResult> computeSuggestedTabblesAndCtsOfOpenTabbles_Web4_versioneDiSopra(
        FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuDiritto, System.Windows.Controls.TextBlock fp_lblStatusBar, string debugInfoCaller,
        bool searchInsideFiles, bool isGen, bool isNotUrl, bool isNotGen, FSharpOption<string> extName, FSharpList<string> negExts,
        FSharpList<phTabble> tags, FSharpList<phTabble> tagsNeg, FSharpList<ctInDbFormat> ctsFromFolder, bool folderShortcutIsOpenOnClient,
        bool isUrlIsOpen, bool isTaggedIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, bool isNotTaggedIsOpen2,
        FSharpList<string> patterns, FSharpList<string> patternsNeg, bool includeSubord, userData uid, FSharpOption<string> debugInfoExtra)
    {
        // Built by hand, with @uname, @pwd and @noAuth first as procOfUser would add them, because
        // ExecStoredProcWithRetry takes the finished list.
        FSharpList<sqlServerInterop.param> pars = ListModule.OfArray(new[]
        {
            parIn("@uname", uid.udUserName),
            parIn("@pwd", uid.udPassword),
            parOut("@noAuth", 0),
            parServerTabbles("@tags", tags),
            parServerTabbles("@tagsNeg", tagsNeg),
            parCts("@ctsFromFolder", ctsFromFolder),
            parIn("@includeTagsOfSubordUsers", includeSubord),
            parIn("@searchInsideFiles", searchInsideFiles),
            parIn("@isGen", isGen),
            parIn("@isNotUrl", isNotUrl),
            parIn("@isNotGen", isNotGen),
            parIn("@extName", extName == null ? (object)DBNull.Value : extName.Value),
            parStrings("@negExts", negExts),
            parIn("@folderShortcutIsOpenOnClient", folderShortcutIsOpenOnClient),
            parIn("@isUrlIsOpen", isUrlIsOpen),
            parIn("@isTaggedIsOpen", isTaggedIsOpen),
            parIn("@isAFolderIsOpen", isAFolderIsOpen),
            parIn("@isNotAFolderIsOpen", isNotAFolderIsOpen),
            parIn("@isNotTaggedIsOpen", isNotTaggedIsOpen2),
            parStrings("@patterns", patterns),
            parStrings("@patternsNeg", patternsNeg),
            parIn("@machineName", Environment.MachineName),
            parOut("@error", 0),
            parOut("@errorPathTooLong", "")
        });
        // Example: caller "computeSuggestedTabbles" with extra "x" gives "computeSuggestedTabbles
        // x". With None it is the caller alone.
        string debugInfo = debugInfoExtra == null ? debugInfoCaller : debugInfoCaller + " " + debugInfoExtra.Value;
        // ExecStoredProcWithRetry gets the filter values as well as the parameter list. Delay
        // keeps it from starting until the returned async runs.
        FSharpAsync<computeSuggestedTabblesResult> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ExecStoredProcWithRetry(
            terminaSeNonHaiPiuDiritto, fp_lblStatusBar, debugInfo, searchInsideFiles, isGen, isNotUrl, isNotGen, extName, negExts, tags, ctsFromFolder,
            isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen2, patterns, patternsNeg, pars));
        // AsyncTryWithHandler wraps the whole attempt, retries included.
        return AsyncPrimitives.MakeAsync(new AsyncTryWithHandler(work));
    }

    /// <summary>
    /// The route taken when a web service address is configured. Its protocol for this query is not
    /// known here, so the suggestions are asked of the database as without it.
    /// </summary>
    internal sealed class ComputeSuggestedTabblesState : FSharpFunc<Unit, FSharpAsync<computeSuggestedTabblesResult>>
    {
        /// <summary>
        /// The query is captured once in the constructor and built anew on each Invoke.
        /// </summary>
        private readonly Func<FSharpAsync<computeSuggestedTabblesResult>> query;

        internal ComputeSuggestedTabblesState(
            FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuDiritto, System.Windows.Controls.TextBlock fp_lblStatusBar,
            bool searchInsideFiles, bool isGen, bool isNotUrl, bool isNotGen, FSharpOption<string> extName, FSharpList<string> negExts,
            FSharpList<phTabble> tags, FSharpList<phTabble> tagsNeg, FSharpList<ctInDbFormat> ctsFromFolder, bool folderShortcutIsOpenOnClient,
            bool isUrlIsOpen, bool isTaggedIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, bool isNotTaggedIsOpen2,
            FSharpList<string> patterns, FSharpList<string> patternsNeg, bool includeSubord, userData uid, string webAPIAddress, System.Net.Http.HttpClient client)
        {
            // webAPIAddress travels only as the extra debug text. The suggestions come from the
            // stored procedure, as on the plain route.
            query = () => computeSuggestedTabblesAndCtsOfOpenTabbles_Web4_versioneDiSopra(
                terminaSeNonHaiPiuDiritto, fp_lblStatusBar, "computeSuggestedTabbles", searchInsideFiles, isGen, isNotUrl, isNotGen, extName, negExts,
                tags, tagsNeg, ctsFromFolder, folderShortcutIsOpenOnClient, isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen,
                isNotTaggedIsOpen2, patterns, patternsNeg, includeSubord, uid, FSharpOption<string>.Some(webAPIAddress));
        }

        public override FSharpAsync<computeSuggestedTabblesResult> Invoke(Unit unitVar)
        {
            return query();
        }
    }

    // ---- the files of the organisation ----

    internal sealed class NoAuthParamKey : FSharpFunc<SqlParameter, bool>
    {
        public override bool Invoke(SqlParameter pa)
        {
            return string.Equals(pa.ParameterName, "@noAuth");
        }

        internal static readonly NoAuthParamKey Instance = new NoAuthParamKey();
    }

    internal sealed class ErrorParamKey : FSharpFunc<SqlParameter, bool>
    {
        public override bool Invoke(SqlParameter pa)
        {
            return string.Equals(pa.ParameterName, "@error");
        }

        internal static readonly ErrorParamKey Instance = new ErrorParamKey();
    }

    internal sealed class EmptyFilesResult : FSharpFunc<AsyncActivation<Tuple<int, FSharpList<fileAndTags>>>, AsyncReturn>
    {
        public Tuple<int, FSharpList<fileAndTags>> value;

        internal EmptyFilesResult(Tuple<int, FSharpList<fileAndTags>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<int, FSharpList<fileAndTags>>> ctxt)
        {
            return AsyncActivation<Tuple<int, FSharpList<fileAndTags>>>.Success(ctxt, value);
        }
    }

    /// <summary>Pairs the files with the procedure's error code.</summary>
    internal sealed class ErrorAndFilesReturner : FSharpFunc<FSharpList<fileAndTags>, FSharpAsync<Tuple<int, FSharpList<fileAndTags>>>>
    {
        public int err;

        internal ErrorAndFilesReturner(int err)
        {
            this.err = err;
        }

        public override FSharpAsync<Tuple<int, FSharpList<fileAndTags>>> Invoke(FSharpList<fileAndTags> files)
        {
            // Pairs err with the files, in the tuple form dbGetAllFilesInOrg returns.
            return AsyncPrimitives.MakeAsync(new EmptyFilesResult(Tuple.Create(err, files)));
        }
    }

    // ---- groups, sharing and supervision ----

    /// <summary>A table parameter with one row per group: its id and whether it may read (r) and write (w).</summary>
    internal static sqlServerInterop.param parGroupsAndSharing(string name, IEnumerable<Tuple<int, bool, bool>> groups)
    {
        return parTable(name, dt =>
        {
            sqlServerInterop.datatableAddColumnsForGroupAndSharing(dt);
            foreach (var g in groups)
            {
                // Booleans go as bytes 1 or 0, so group 7 with read and no write makes the row 7,
                // 1, 0.
                dt.Rows.Add(g.Item1, (byte)(g.Item2 ? 1 : 0), (byte)(g.Item3 ? 1 : 0));
            }
        });
    }

    /// <summary>
    /// Shares the tag with the groups (read, write), with the descendant tags the user owns when
    /// asked. The procedure's error: 1 only the owner sets the groups, 2 no permission to share.
    /// </summary>
    internal sealed class ShareTabbleWithGroupsWorkflow : FSharpFunc<Unit, FSharpAsync<shareTagResult>>
    {
        public bool alsoShareDescendentTagsOwnedByYou;
        public IEnumerable<Tuple<int, bool, bool>> listGroups;
        public phTag ta;

        internal ShareTabbleWithGroupsWorkflow(bool alsoShareDescendentTagsOwnedByYou, IEnumerable<Tuple<int, bool, bool>> listGroups, phTag ta)
        {
            this.alsoShareDescendentTagsOwnedByYou = alsoShareDescendentTagsOwnedByYou;
            this.listGroups = listGroups;
            this.ta = ta;
        }

        public override FSharpAsync<shareTagResult> Invoke(Unit unitVar)
        {
            var pars = new[]
            {
                parIn("@tagName", ta.pgName),
                parIn("@tagIdOwner", ta.pgIdOwner),
                parIn("@alsoShareDescendentTagsOwnedByYou", alsoShareDescendentTagsOwnedByYou),
                parGroupsAndSharing("@groups", listGroups),
                parOut("@error", 0)
            };
            return procOfUser("shareTabbleWithGroups", "shareTabbleWithGroups", pars, res =>
            {
                switch (outInt(res, "@error"))
                {
                    case 1: return ret(shareTagResult.StrOnlyOwnerCanSetGroups);
                    case 2: return ret(shareTagResult.StrYouDontHavePermissionToShareTags);
                    default: return ret(shareTagResult.StrOk);
                }
            });
        }
    }

    internal sealed class ShareAllYourTagsWorkflow : FSharpFunc<Unit, FSharpAsync<shareAllTagsResult>>
    {
        public IEnumerable<Tuple<int, bool, bool>> listGroups;

        internal ShareAllYourTagsWorkflow(IEnumerable<Tuple<int, bool, bool>> listGroups)
        {
            this.listGroups = listGroups;
        }

        public override FSharpAsync<shareAllTagsResult> Invoke(Unit unitVar)
        {
            var pars = new[] { parGroupsAndSharing("@groups", listGroups), parOut("@error", 0) };
            return procOfUser("shareAllYourTags", "shareAllYourTags", pars, res =>
                ret(outInt(res, "@error") == 1 ? shareAllTagsResult.SatrYouDontHavePermissionToShareTags : shareAllTagsResult.SatrOk));
        }
    }

    /// <summary>Makes these users the members of the group, each admin or not; false when the procedure refused.</summary>
    internal sealed class SetUsersOfGroupWorkflow : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public int idGroup;
        public IEnumerable<Tuple<int, bool, bool>> users;

        internal SetUsersOfGroupWorkflow(int idGroup, IEnumerable<Tuple<int, bool, bool>> users)
        {
            this.idGroup = idGroup;
            this.users = users;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            var pars = new[]
            {
                parIn("@idGroup", idGroup),
                parTable("@users", dt =>
                {
                    sqlServerInterop.datatableAddColumnsForUserAndPermission(dt);
                    foreach (var u in users)
                    {
                        // Each user is sent as an id and two flags, with the booleans as bytes.
                        dt.Rows.Add(u.Item1, (byte)(u.Item2 ? 1 : 0), (byte)(u.Item3 ? 1 : 0));
                    }
                }),
                parOut("@error", 0)
            };
            // Only @error 0, or NULL read as 0, answers true.
            return procOfUser("setUsersOfGroup", "setUsersOfGroup", pars, res => ret(outInt(res, "@error") == 0));
        }
    }

    internal sealed class SetUsersOfGroupByNameWorkflow : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public string groupName;
        public IEnumerable<Tuple<string, bool, bool>> users;

        internal SetUsersOfGroupByNameWorkflow(string groupName, IEnumerable<Tuple<string, bool, bool>> users)
        {
            this.groupName = groupName;
            this.users = users;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            var pars = new[]
            {
                parIn("@groupName", groupName),
                parTable("@users", dt =>
                {
                    // Users go by name here, so this table uses the second column layout.
                    sqlServerInterop.datatableAddColumnsForUserAndPermission2(dt);
                    foreach (var u in users)
                    {
                        dt.Rows.Add(u.Item1, (byte)(u.Item2 ? 1 : 0), (byte)(u.Item3 ? 1 : 0));
                    }
                }),
                parOut("@error", 0)
            };
            return procOfUser("setUsersOfGroupByName", "setUsersOfGroupByName", pars, res => ret(outInt(res, "@error") == 0));
        }
    }

    /// <summary>
    /// Creates the rules that translate the paths of mapped drive letters and of shared server
    /// folders into network paths, as the user with this name and password.
    /// </summary>
    internal sealed class AutoCreatePathTranslationRulesWorkflow<TUser, TPwd> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public IEnumerable<LetteraEUnc> coppie;
        public IEnumerable<UncAndPathOnServer> coppieServer;
        public TUser tabblesUsernameEmail;
        public TPwd tabblesUserPwd;

        internal AutoCreatePathTranslationRulesWorkflow(IEnumerable<LetteraEUnc> coppie, IEnumerable<UncAndPathOnServer> coppieServer, TUser tabblesUsernameEmail, TPwd tabblesUserPwd)
        {
            this.coppie = coppie;
            this.coppieServer = coppieServer;
            this.tabblesUsernameEmail = tabblesUsernameEmail;
            this.tabblesUserPwd = tabblesUserPwd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Built by hand and not through procOfUser, because the credentials are the ones
            // given; procOfUser would read those of the current user from Misc.getUid.
            FSharpList<sqlServerInterop.param> pars = ListModule.OfArray(new[]
            {
                parIn("@uname", tabblesUsernameEmail),
                parIn("@pwd", tabblesUserPwd),
                parOut("@noAuth", 0),
                parIn("@machineName", Environment.MachineName),
                parTable("@letterAndUnc", dt =>
                {
                    sqlServerInterop.datatableAddColumnsForLetterAndUnc(dt);
                    foreach (LetteraEUnc c in coppie)
                    {
                        // One row per mapped letter: the letter with its colon, then the network
                        // path.
                        dt.Rows.Add(c.letterColon, c.uncPath);
                    }
                }),
                parTable("@physicalPathOnServerAndUnc", dt =>
                {
                    sqlServerInterop.datatableAddColumnsForPhysicalPathOnServerAndUnc(dt);
                    foreach (UncAndPathOnServer c in coppieServer)
                    {
                        // Server rows put the physical path first, then the network path.
                        dt.Rows.Add(c.physicalPathOnServer, c.uncPath);
                    }
                })
            });
            return bindAsync(sqlServerInterop.execStoredProcWithRetryDebugInfo(null, null, "", "autoCreatePathTranslationRules", pars), res =>
            {
                // The same noAuth check procAsUser makes. The result is not read otherwise.
                Misc.failIfNoAuth(outInt(res, "@noAuth"));
                return ret<Unit>(null);
            });
        }
    }

    /// <summary>The users of the supervisor, their groups and the groups' names; RguFailNoOrganization when he has no organisation.</summary>
    internal sealed class UserInfoForSupervisorWorkflow : FSharpFunc<Unit, FSharpAsync<resultGetUserInfoForSupervisor>>
    {
        public FSharpList<string> usernames;

        internal UserInfoForSupervisorWorkflow(FSharpList<string> usernames)
        {
            this.usernames = usernames;
        }

        public override FSharpAsync<resultGetUserInfoForSupervisor> Invoke(Unit unitVar)
        {
            var pars = new[] { parStrings("@usernames", usernames), parOut("@error", 0) };
            return procOfUser("dbGetUserInfoForSupervisor", "getUserInfoForSupervisor", pars, res =>
            {
                // @error 1 means no organisation. Otherwise the tables are read into the users'
                // data.
                if (outInt(res, "@error") == 1)
                {
                    return ret(resultGetUserInfoForSupervisor.RguFailNoOrganization);
                }
                return bindAsync(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new sqlServerInterop.DataTablesUsersAsync(res.tables)), users =>
                    ret(resultGetUserInfoForSupervisor.NewRguOk(users)));
            });
        }
    }

    /// <summary>
    /// For each file, the overlay the shell shows: with confidentiality off, and for each of the
    /// four confidentiality handlers.
    /// </summary>
    internal sealed class FilesAreTaggedConfidentialWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpList<Misc.logicalFileWithTagInfoAllTogether>>>
    {
        public FSharpList<fileInDbFormat> files;

        internal FilesAreTaggedConfidentialWorkflow(FSharpList<fileInDbFormat> files)
        {
            this.files = files;
        }

        public override FSharpAsync<FSharpList<Misc.logicalFileWithTagInfoAllTogether>> Invoke(Unit unitVar)
        {
            var pars = new[]
            {
                parTable("@files", dt =>
                {
                    // One row per file, in the objArrOfLogicalFile layout.
                    sqlServerInterop.datatableAddColumnsForLogicalFile(dt);
                    foreach (fileInDbFormat fi in files)
                    {
                        dt.Rows.Add(sqlServerInterop.objArrOfLogicalFile(fi));
                    }
                })
            };
            // Every row of the first table becomes a file and its six overlay values.
            // Convert.ToInt32 accepts whichever integer type the columns come back as.
            return procOfUser("dbFilesAreTaggedForUserConfidentialAllTogether", "filesAreTaggedForUserConfidentialAllTogether", pars, res =>
                ret(ListModule.OfSeq(res.tables[0].Rows.Cast<DataRow>().Select(r => new Misc.logicalFileWithTagInfoAllTogether(
                    new fileInDbFormat((string)r["fiPath"], (string)r["fiMachineName"], (int)r["fiOrg"], sqlServerInterop.boolOfObjIntOrByte(r, "fiIsDir")),
                    Convert.ToInt32(r["correctValue"]),
                    Convert.ToInt32(r["correctValueHandler0"]),
                    Convert.ToInt32(r["correctValueHandler1"]),
                    Convert.ToInt32(r["correctValueHandler2"]),
                    Convert.ToInt32(r["correctValueHandler3"]))))));
        }
    }

    /// <summary>
    /// Whether the item stands, directly or through a descendant tag, under the tabbles that only
    /// the server can judge.
    /// </summary>
    internal sealed class CtuIsInAksWorkflow : FSharpFunc<Unit, FSharpAsync<AsyncPayload>>
    {
        public Misc.whyIsTheCtBeingUpdated why;
        public Misc.ctUnknown ctu;
        public FSharpList<phTabble> aksServer;

        internal CtuIsInAksWorkflow(Misc.whyIsTheCtBeingUpdated why, Misc.ctUnknown ctu, FSharpList<phTabble> aksServer)
        {
            this.why = why;
            this.ctu = ctu;
            this.aksServer = aksServer;
        }

        public override FSharpAsync<AsyncPayload> Invoke(Unit unitVar)
        {
            // With no server tabble to test, the item counts as inside and no call is made.
            if (aksServer.IsEmpty)
            {
                return ret(AsyncPayload.CiaYes);
            }
            ctInDbFormat ct;
            // The ctUnknown is turned into a ctInDbFormat. A file is rebuilt from its path,
            // machine and organisation; links and commands keep their records.
            switch (ctu)
            {
                case Misc.ctUnknown.CtuFile file:
                    Misc.pathAndMachineName p = file.Item.File;
                    ct = ctInDbFormat.NewCtFile(new fileInDbFormat(p.FilePath, p.MachineName, p.Organization, file.Item.IsDir));
                    break;
                case Misc.ctUnknown.CtuUrl url:
                    ct = ctInDbFormat.NewCtUrl(url.Item.Url);
                    break;
                default:
                    ct = ctInDbFormat.NewCtGen(((Misc.ctUnknown.CtuGen)ctu).Item.Generic);
                    break;
            }
            var pars = new[] { parServerTabbles("@aks", aksServer), parCts("@ct", new[] { ct }), parOut("@isIn", false) };
            // why is added to the debug caller text, so the log shows which update asked. Only a
            // true bool gives CiaYes; false or DBNull gives CiaNo.
            return procOfUser("ctuIsInAksIndirectlyServer " + why, "ctuIsInAksIndirectlyServer", pars, res =>
                ret(outValue(res, "@isIn") is bool isIn && isIn ? AsyncPayload.CiaYes : AsyncPayload.CiaNo));
        }
    }

    /// <summary>The rules of the user, read anew (the cache in Caching.QueryCache keeps them).</summary>
    internal sealed class RulesOfUserFetcher : FSharpFunc<userData, FSharpAsync<FSharpList<logicalRule>>>
    {
        public override FSharpAsync<FSharpList<logicalRule>> Invoke(userData uid)
        {
            // Runs with the given uid and no extra parameters. DataTablesLogicalRulesAsync turns
            // the tables into rules.
            return procAsUser(uid, "getRulesOfUser", "getRulesOfUser", new sqlServerInterop.param[0], res =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new sqlServerInterop.DataTablesLogicalRulesAsync(res.tables)));
        }

        internal static readonly RulesOfUserFetcher Instance = new RulesOfUserFetcher();
    }

    /// <summary>Forgets the cached rules of every user, so the next read asks the database.</summary>
    public static FSharpFunc<Unit, Unit> clearRulesCache
    {
        // Each read returns the reset function itself, and invoking it with null clears the cache.
        get { return Caching.QueryCache.UserRulesReset; }
    }
    // ---- rules: matching a file ----

    internal sealed partial class BoolValueHolder
    {
        internal BoolValueHolder(bool value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Whether one of the rule's patterns occurs in the text (which is in lower case): as a whole
    /// word when the rule asks for whole words, else anywhere.
    /// </summary>
    internal static FSharpAsync<bool> anyString_occursin_aString_in_listFun(logicalRule ru, string textLower)
    {
        // An empty pattern list gives false. Example: pattern "Tax" becomes "tax"; in whole-word
        // mode it matches "my tax report" but not "taxes", since s is a word character, while
        // plain Contains finds it in both.
        bool wholeWord = ru.ruPatterns.rpnWholeWord;
        bool found = ru.ruPatterns.rpnPatterns.Any(p =>
        {
            string pat = p.ToLowerInvariant();
            // Escape makes every character of the pattern literal, so "c++" or "a.b" match only
            // themselves.
            return wholeWord
                ? System.Text.RegularExpressions.Regex.IsMatch(textLower, @"(^|\W)" + System.Text.RegularExpressions.Regex.Escape(pat) + @"($|\W)")
                : textLower.Contains(pat);
        });
        return AsyncPrimitives.MakeAsync(new BoolValueHolder(found));
    }

    /// <summary>The content stage of the pattern search, on the content read before.</summary>
    internal static FSharpAsync<bool> anyFileContentMatches_aPatternNow(FSharpOption<string> fileContentPrecalcLower, logicalRule ru, string fPathInDbFormatLower, Unit unitVar)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ContentSearchAsync(fileContentPrecalcLower, ru, fPathInDbFormatLower));
    }

    /// <summary>The text search of a rule, once the work has left the UI thread.</summary>
    internal sealed class TextSearchAfterBackground : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public logicalRule ru;
        public string txtLower;

        internal TextSearchAfterBackground(logicalRule ru, string txtLower)
        {
            this.ru = ru;
            this.txtLower = txtLower;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            return anyString_occursin_aString_in_listFun(ru, txtLower);
        }
    }

    /// <summary>The same rule with its negative patterns in place of its patterns.</summary>
    internal static logicalRule ruleWithNegativePatterns(logicalRule ru)
    {
        // The positive and negative patterns swap places, so a search written for ruPatterns
        // checks the negative patterns, with their own flags.
        return new logicalRule(ru.ruIdUserOwner, ru.ruPath, ru.ruRegExp, ru.ruTags, ru.ruPatternsNeg, ru.ruPatterns, ru.ruPatternEnd, ru.ruShowPopup, ru.ruName,
            ru.ruRegExpInContent, ru.ruStartYear, ru.ruStartMonth, ru.ruStartDay, ru.ruEndYear, ru.ruEndMonth, ru.ruEndDay);
    }

    /// <summary>The date a rule's date range speaks of: when the file was last written.</summary>
    internal static bool dateInRuleRange(logicalRule ru, string path)
    {
        // A bound counts only when its year, month and day are all set. With neither bound there
        // is nothing to check and no file access.
        bool hasStart = ru.ruStartYear != null && ru.ruStartMonth != null && ru.ruStartDay != null;
        bool hasEnd = ru.ruEndYear != null && ru.ruEndMonth != null && ru.ruEndDay != null;
        if (!hasStart && !hasEnd)
        {
            return true;
        }
        DateTime written;
        try
        {
            // Date drops the time of day, so a file written at any time on the end day passes;
            // both bounds are inclusive.
            written = System.IO.File.GetLastWriteTime(path).Date;
        }
        catch (Exception)
        {
            // A write time that cannot be read fails any rule that has a bound.
            return false;
        }
        if (hasStart && written < new DateTime(ru.ruStartYear.Value, ru.ruStartMonth.Value, ru.ruStartDay.Value))
        {
            return false;
        }
        return !hasEnd || written <= new DateTime(ru.ruEndYear.Value, ru.ruEndMonth.Value, ru.ruEndDay.Value);
    }

    /// <summary>
    /// Whether the conditions of the rule that need no pattern search hold for the file: its
    /// folder (with or without subfolders, on the rule's machine), the end of its name, its
    /// regular expression (on the path, or on the content when the rule says so) and its dates.
    /// </summary>
    internal static bool ruleConditionsHold(logicalRule ru, fileInDbFormat fi, FSharpOption<string> fileContentPrecalcLower)
    {
        // Path tests run in lower case. The rule's folder is lowered too, so case never matters.
        string pathLower = fi.fiPath.ToLowerInvariant();
        if (ru.ruPath != null)
        {
            rulePath rp = ru.ruPath.Value;
            string folderLower = Misc.removeTrailingSlash(rp.rpPath).ToLowerInvariant();
            string parentLower = Misc.removeTrailingSlash(System.IO.Path.GetDirectoryName(pathLower) ?? "");
            // Example with folder C:\Docs. With subfolders, c:\docs\a\b.txt is inside, and the
            // backslash added to the folder keeps c:\docsold out. Without subfolders only a file
            // whose parent is c:\docs counts.
            bool inFolder = rp.rpSubfolders ? pathLower.StartsWith(folderLower + "\\") : parentLower == folderLower;
            // The machine must match as well, ignoring case.
            if (!inFolder || !string.Equals(rp.rpMachineName, fi.fiMachineName, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
        }
        // The name ending compares in lower case, so ".PDF" matches report.pdf.
        if (ru.ruPatternEnd != null && !pathLower.EndsWith(ru.ruPatternEnd.Value.ToLowerInvariant()))
        {
            return false;
        }
        if (ru.ruRegExp != null)
        {
            bool inContent = ru.ruRegExpInContent != null && ru.ruRegExpInContent.Value;
            // A regular expression meant for content runs on an empty string when no content was
            // read.
            string text = inContent ? (fileContentPrecalcLower == null ? "" : fileContentPrecalcLower.Value) : pathLower;
            if (!System.Text.RegularExpressions.Regex.IsMatch(text, ru.ruRegExp.Value, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                return false;
            }
        }
        // The dates come last, since this is the only test that reads the disk.
        return dateInRuleRange(ru, fi.fiPath);
    }

    /// <summary>
    /// Whether the rule applies to the file: its conditions hold, one of its patterns matches and
    /// none of its negative patterns does.
    /// </summary>
    internal sealed partial class PrecalcContinuation
    {
        public override FSharpAsync<applySingleRuleToSingleFileRes> Invoke(Unit unitVar)
        {
            FSharpAsync<bool> applies;
            // Failing conditions decide at once, with no pattern search.
            if (!ruleConditionsHold(LogicalRule, FileInDb, fileContentPrecalcLower))
            {
                applies = AsyncPrimitives.MakeAsync(new BoolValueHolder(false));
            }
            else
            {
                string pathLower = FileInDb.fiPath.ToLowerInvariant();
                // The trailing slash is removed first, so a folder gives its own name.
                string fnLower = System.IO.Path.GetFileName(Misc.removeTrailingSlash(pathLower));
                FSharpAsync<bool> positive = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PatternSearchAsync(fileContentPrecalcLower, LogicalRule, fnLower, pathLower));
                applies = bindAsync(positive, pos =>
                {
                    // A failed positive search, or a rule with no negative patterns, settles the
                    // answer. The negative search runs only when it could change it.
                    if (!pos || LogicalRule.ruPatternsNeg.rpnPatterns.IsEmpty)
                    {
                        return ret(pos);
                    }
                    FSharpAsync<bool> negative = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PatternSearchAsync(fileContentPrecalcLower, ruleWithNegativePatterns(LogicalRule), fnLower, pathLower));
                    // A negative match turns a positive into false. With pattern tax and negative
                    // pattern draft, tax-draft.pdf gets no tags from the rule.
                    return bindAsync(negative, neg => ret(!neg));
                });
            }
            return AsyncPrimitives.MakeAsync(new BindBoolResult(applies, new BoolRuleContinuation(afterCtsTagged, FileInDb, LogicalRule)));
        }
    }

    /// <summary>A rule that applies tags the file with its tags; one that does not leaves it.</summary>
    internal sealed partial class BoolRuleContinuation
    {
        public override FSharpAsync<applySingleRuleToSingleFileRes> Invoke(bool applies)
        {
            if (!applies)
            {
                return AsyncPrimitives.MakeAsync(new ReturnStoredResultB(applySingleRuleToSingleFileRes.AsrRuleDoesNotApply));
            }
            // The rule's tags without their colours, for the single file.
            FSharpList<phTag> tags = ListModule.OfSeq(LogicalRule.ruTags.Select(t => t.ltcLt));
            FSharpList<ctInDbFormat> cts = FSharpList<ctInDbFormat>.Cons(ctInDbFormat.NewCtFile(FileInDb), FSharpList<ctInDbFormat>.Empty);
            // Tags the user may not give are skipped, so the rule still gives the others.
            FSharpAsync<tagResult> tagging = dbTagCtsWithoutDescendants("applyRule", skipTags.SkipTagsForWhichYouDontHavePermission, Misc.getUid(), cts, tags);
            return AsyncPrimitives.MakeAsync(new BindTagResult(tagging, new TagResultDispatcher(afterCtsTagged, FileInDb, LogicalRule)));
        }
    }

    /// <summary>
    /// The rule tagged the file: the result names the rule's tags that now stand on it, and asks
    /// for the popup when the rule wants one.
    /// </summary>
    internal sealed partial class ApplyRuleContinuation
    {
        public override FSharpAsync<applySingleRuleToSingleFileRes> Invoke(Unit unitVar)
        {
            // For each tag the tagging found in the database, at most one matching rule tag is
            // kept, as LogicalTagMatcher decides, in that order.
            FSharpList<logicalTagWithColor> added = ListModule.OfSeq(existingLogicalTags.SelectMany(lt => LogicalRule.ruTags.Where(new LogicalTagMatcher(lt).Invoke).Take(1)));
            appliedRuleGrouped arg = new appliedRuleGrouped(FileInDb, added);
            applySingleRuleToSingleFileRes res = LogicalRule.ruShowPopup
                ? applySingleRuleToSingleFileRes.NewAsrRulePopupNeeded(arg)
                : applySingleRuleToSingleFileRes.NewAsrRuleAppliedNoPopup(arg);
            return AsyncPrimitives.MakeAsync(new ReturnStoredResultC(res));
        }
    }

    /// <summary>After the abort check: an aborted run stops, else the rule is tried on the file.</summary>
    internal sealed class RuleStepAfterAbortCheck : FSharpFunc<bool, FSharpAsync<applySingleRuleToSingleFileRes>>
    {
        public FSharpFunc<Misc.recalculateSuggestedAndUpdateAks, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>> afterCtsTagged;
        public fileInDbFormat FileRecord;
        public FSharpOption<string> fileContentPrecalcLower;
        public logicalRule Rule;

        internal RuleStepAfterAbortCheck(FSharpFunc<Misc.recalculateSuggestedAndUpdateAks, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>> afterCtsTagged, fileInDbFormat fi, FSharpOption<string> fileContentPrecalcLower, logicalRule ru)
        {
            this.afterCtsTagged = afterCtsTagged;
            this.FileRecord = fi;
            this.fileContentPrecalcLower = fileContentPrecalcLower;
            this.Rule = ru;
        }

        public override FSharpAsync<applySingleRuleToSingleFileRes> Invoke(bool mustAbort)
        {
            if (mustAbort)
            {
                return AsyncPrimitives.MakeAsync(new ReturnStoredResultA(applySingleRuleToSingleFileRes.AsrAborted));
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PrecalcContinuation(afterCtsTagged, fileContentPrecalcLower, FileRecord, Rule));
        }
    }

    /// <summary>
    /// The content of the file in lower case, read once for all the rules, when one of them
    /// searches inside files; None otherwise.
    /// </summary>
    internal sealed class ContentPrecalcForRules : FSharpFunc<Unit, FSharpAsync<FSharpOption<string>>>
    {
        public fileInDbFormat FileRecord;
        public TaggerLibCSharp.ucTaskListItem task_list_item;
        public FSharpList<logicalRule> rules;

        internal ContentPrecalcForRules(fileInDbFormat fi, TaggerLibCSharp.ucTaskListItem task_list_item, FSharpList<logicalRule> rules)
        {
            this.FileRecord = fi;
            this.task_list_item = task_list_item;
            this.rules = rules;
        }

        public override FSharpAsync<FSharpOption<string>> Invoke(Unit unitVar)
        {
            // Content is needed when any rule searches it, with patterns, negative patterns or its
            // regular expression. Otherwise the answer is None and nothing is read.
            bool needed = rules.Any(r => r.ruPatterns.rpnSearchInContent || r.ruPatternsNeg.rpnSearchInContent || (r.ruRegExpInContent != null && r.ruRegExpInContent.Value));
            if (!needed)
            {
                return ret<FSharpOption<string>>(null);
            }
            // A null content becomes the empty string before lowering.
            return bindAsync(MiscBeforeDb.getFileContentForSearchingText(task_list_item, FileRecord.fiPath.ToLowerInvariant(), FileRecord.fiIsDir), content =>
                ret(FSharpOption<string>.Some((content ?? "").ToLowerInvariant())));
        }
    }

    /// <summary>Tries the rules on the file one after the other, then merges their results.</summary>
    internal sealed partial class ContentPrecalcContinuation
    {
        public override FSharpAsync<applyAllRulesToSingleFileRes> Invoke(FSharpOption<string> fileContentPrecalcLower)
        {
            // One delayed step per rule, in rule order. Each step gets the shared content and
            // mustAbort.
            FSharpList<FSharpAsync<applySingleRuleToSingleFileRes>> steps = ListModule.OfSeq(rules.Select(ru =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SingleRuleWorkflow(afterCtsTagged, FileRecord, mustAbort, fileContentPrecalcLower, ru))));
            return AsyncPrimitives.MakeAsync(new BindRuleResultList(Misc.execTasks(steps), new AggregateRuleResults(FileRecord)));
        }
    }

    /// <summary>
    /// One outcome for the file from the outcomes of its rules: a popup when a rule wants one
    /// (naming the tags of all such rules), else applied when a rule tagged it, else the first
    /// reason a rule could not tag it, else no rule applied.
    /// </summary>
    internal static FSharpAsync<applyAllRulesToSingleFileRes> combineRuleResults(fileInDbFormat fi, FSharpList<applySingleRuleToSingleFileRes> rarL, Unit unitVar)
    {
        // Popups come first: the tags of every popup rule are merged into one result for the file.
        var popups = rarL.OfType<applySingleRuleToSingleFileRes.AsrRulePopupNeeded>().ToList();
        if (popups.Count > 0)
        {
            var tags = ListModule.OfSeq(popups.SelectMany(p => p.Item.argAddedSytador));
            return AsyncPrimitives.MakeAsync(new AllRulesSuccessReturnB(applyAllRulesToSingleFileRes.NewAar2RulePopupNeeded(new appliedRuleGrouped(fi, tags))));
        }
        // Next, any applied rule makes the outcome Aar2RulesApplied.
        if (rarL.Any(r => r.IsAsrRuleAppliedNoPopup || r.IsAsrRuleApplied))
        {
            return AsyncPrimitives.MakeAsync(new AllRulesSuccessReturnC(applyAllRulesToSingleFileRes.Aar2RulesApplied));
        }
        // Otherwise the first refusal in rule order decides: [does not apply, forbidden drive,
        // permission "x"] gives forbidden drive. Aborted and non-applying results fall through to
        // Aar2NoRuleApplied.
        foreach (applySingleRuleToSingleFileRes r in rarL)
        {
            switch (r)
            {
                case applySingleRuleToSingleFileRes.AsrRuleNotAppliedPermission permission:
                    return AsyncPrimitives.MakeAsync(new AllRulesSuccessReturnD(applyAllRulesToSingleFileRes.NewAar2RuleNotAppliedPermission(permission.Item)));
                case applySingleRuleToSingleFileRes.AsrRuleNotAppliedPathTooLongForDb tooLong:
                    return AsyncPrimitives.MakeAsync(new AllRulesSuccessReturnD(applyAllRulesToSingleFileRes.NewAar2RuleNotAppliedPathTooLongForDb(tooLong.Item)));
            }
            if (r.IsAsrRuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral)
            {
                return AsyncPrimitives.MakeAsync(new AllRulesSuccessReturnE(applyAllRulesToSingleFileRes.Aar2RuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral));
            }
            if (r.IsAsrRuleNotAppliedBecauseTaggingFromForbiddenDrive)
            {
                return AsyncPrimitives.MakeAsync(new AllRulesSuccessReturnE(applyAllRulesToSingleFileRes.Aar2RuleNotAppliedBecauseTaggingFromForbiddenDrive));
            }
        }
        return AsyncPrimitives.MakeAsync(new AllRulesSuccessReturnF(applyAllRulesToSingleFileRes.Aar2NoRuleApplied));
    }

    /// <summary>Reads the user's rules (from the cache) and applies them to the file.</summary>
    internal sealed partial class UserRuleWorkflow
    {
        public override FSharpAsync<applyAllRulesToSingleFileRes> Invoke(Unit unitVar)
        {
            // The cached rules for uid are read, then ApplyAllRulesWorkflow runs them on the file.
            return AsyncPrimitives.MakeAsync(new BindRuleList(Caching.QueryCache.UserRulesGetter.Invoke(uid), new ApplyAllRulesWorkflow(afterCtsTagged, FileRecord, task_list_item, mustAbort)));
        }
    }

    /// <summary>
    /// Applies the user's rules to the file and tags it as they say; afterCtsTagged runs after
    /// each tagging, and mustAbort is asked before each rule.
    /// </summary>
    public static FSharpAsync<applyAllRulesToSingleFileRes> applyAllRulesToFile3(
        FSharpFunc<Misc.recalculateSuggestedAndUpdateAks, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>> afterCtsTagged, fileInDbFormat fi,
        TaggerLibCSharp.ucTaskListItem task_list_item, FSharpFunc<Unit, FSharpAsync<bool>> mustAbort, userData uid)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new UserRuleWorkflow(afterCtsTagged, fi, task_list_item, mustAbort, uid));
    }

    // ---- rules: adding and deleting ----

    /// <summary>The tables that describe a rule: the rule, its folder, its patterns and its tags, all with id_atrule 0.</summary>
    internal static sqlServerInterop.param[] parsOfRule(string prefix, logicalRule ru)
    {
        return new[]
        {
            parTable(prefix + "Atrule", dt =>
            {
                // Every row uses id 0, which ties the four tables of this one rule together.
                sqlServerInterop.datatableAddColumnsForAtrule4(dt);
                // The columns follow in the order the row lists them. The dates go month, day,
                // year, unlike the order of logicalRule's fields, and each None goes as DBNull.
                dt.Rows.Add(0, optVal(ru.ruRegExp), optVal(ru.ruPatternEnd), ru.ruShowPopup, ru.ruIdUserOwner,
                    ru.ruPatterns.rpnWholeWord, ru.ruPatterns.rpnSearchInPath, ru.ruPatterns.rpnSearchInName, ru.ruPatterns.rpnSearchInContent,
                    ru.ruPatternsNeg.rpnWholeWord, ru.ruPatternsNeg.rpnSearchInPath, ru.ruPatternsNeg.rpnSearchInName, ru.ruPatternsNeg.rpnSearchInContent,
                    optVal(ru.ruName), optVal(ru.ruRegExpInContent),
                    optVal(ru.ruStartMonth), optVal(ru.ruStartDay), optVal(ru.ruStartYear), optVal(ru.ruEndMonth), optVal(ru.ruEndDay), optVal(ru.ruEndYear));
            }),
            parTable(prefix + "Paths", dt =>
            {
                sqlServerInterop.datatableAddColumnsForAtrulePath(dt);
                // With no folder condition, the table has columns and no rows.
                if (ru.ruPath != null)
                {
                    dt.Rows.Add(0, ru.ruPath.Value.rpMachineName, ru.ruPath.Value.rpPath, ru.ruPath.Value.rpSubfolders);
                }
            }),
            parTable(prefix + "Patterns", dt =>
            {
                sqlServerInterop.datatableAddColumnsForAtrulePattern(dt);
                foreach (string p in ru.ruPatterns.rpnPatterns)
                {
                    // false marks a positive pattern and true a negative one: patterns [tax] and
                    // negative patterns [draft] give the rows (0, false, tax) and (0, true,
                    // draft).
                    dt.Rows.Add(0, false, p);
                }
                foreach (string p in ru.ruPatternsNeg.rpnPatterns)
                {
                    dt.Rows.Add(0, true, p);
                }
            }),
            parTable(prefix + "Tags", dt =>
            {
                sqlServerInterop.datatableAddColumnsForAtruleTag(dt);
                foreach (logicalTagWithColor t in ru.ruTags)
                {
                    // Tags go by name and owner; colours are not stored.
                    dt.Rows.Add(0, t.ltcLt.pgName, t.ltcLt.pgIdOwner);
                }
            })
        };
    }

    internal static object optVal<T>(FSharpOption<T> o)
    {
        // None becomes DBNull.Value, and Some gives its value.
        return o == null ? (object)DBNull.Value : o.Value;
    }

    /// <summary>
    /// Adds the rule, in place of ruleToDel when one is given, and forgets the cached rules. The
    /// procedure's error: 1 a tag of the rule no longer exists, 2 the rule to replace no longer
    /// exists.
    /// </summary>
    internal sealed class AddRuleWorkflow : FSharpFunc<Unit, FSharpAsync<addRuleResult>>
    {
        public logicalRule rule;
        public FSharpOption<logicalRule> ruleToDel;

        internal AddRuleWorkflow(FSharpOption<string> name, FSharpOption<bool> regexpInContent, FSharpOption<rulePath> path, FSharpOption<string> regexp,
            FSharpList<phTag> tags, IEnumerable<string> patterns, FSharpOption<string> patternEnd, IEnumerable<string> patternsNeg, bool showPopup, int idUserOwner,
            bool pattern_match_whole_word, bool patternSearchInFilePath, bool patternSearchInFileName, bool patternSearchInFileContent,
            bool pattern_neg_match_whole_word, bool patternNegSearchInFilePath, bool patternNegSearchInFileName, bool patternNegSearchInFileContent,
            FSharpOption<int> startDay, FSharpOption<int> startMonth, FSharpOption<int> startYear, FSharpOption<int> endDay, FSharpOption<int> endMonth, FSharpOption<int> endYear,
            FSharpOption<logicalRule> ruleToDel)
        {
            // Tag colours start as default(Color), and withTagColors fills them in for display.
            this.rule = new logicalRule(idUserOwner, path, regexp, ListModule.OfSeq(tags.Select(t => new logicalTagWithColor(t, default(System.Windows.Media.Color)))),
                new ruPattern(ListModule.OfSeq(patterns), pattern_match_whole_word, patternSearchInFilePath, patternSearchInFileName, patternSearchInFileContent),
                new ruPattern(ListModule.OfSeq(patternsNeg), pattern_neg_match_whole_word, patternNegSearchInFilePath, patternNegSearchInFileName, patternNegSearchInFileContent),
                patternEnd, showPopup, name, regexpInContent, startYear, startMonth, startDay, endYear, endMonth, endDay);
            this.ruleToDel = ruleToDel;
        }

        public override FSharpAsync<addRuleResult> Invoke(Unit unitVar)
        {
            // Prefix "@" names @Atrule, @Paths, @Patterns and @Tags. With a rule to replace, the
            // same four follow under "@del", and @replace is true.
            var pars = parsOfRule("@", rule).Concat(ruleToDel == null ? new sqlServerInterop.param[0] : parsOfRule("@del", ruleToDel.Value))
                .Concat(new[] { parIn("@replace", ruleToDel != null), parOut("@error", 0) });
            return procOfUser("dbAddRule", "addRule", pars, res =>
            {
                // The cache is cleared whatever the procedure answered.
                clearRulesCache.Invoke(null);
                switch (outInt(res, "@error"))
                {
                    case 1: return ret(addRuleResult.ArrCannotCreateRuleSomeTagDoesNotExistAnymore);
                    case 2: return ret(addRuleResult.ArrRuleToReplaceDoesNotExistAnymore);
                    default: return ret(addRuleResult.ArrOk);
                }
            });
        }
    }

    internal sealed class DeleteLogicalRuleWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public logicalRule lr;

        internal DeleteLogicalRuleWorkflow(logicalRule lr)
        {
            this.lr = lr;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The rule goes in the same four tables addRule reads, and the cache is cleared
            // afterwards.
            return procOfUser("deleteLogicalRule", "deleteLogicalRule", parsOfRule("@", lr), res =>
            {
                clearRulesCache.Invoke(null);
                return ret<Unit>(null);
            });
        }
    }

    /// <summary>The rule with the tags in their colours, as the rule lists show it.</summary>
    internal static FSharpAsync<logicalRule> withTagColors(logicalRule ru)
    {
        // One colour lookup per tag, run through execTasks. The rule is then rebuilt with the
        // coloured tags and everything else unchanged.
        FSharpList<FSharpAsync<logicalTagWithColor>> colored = ListModule.OfSeq(ru.ruTags.Select(t =>
            bindAsync(getColorOfLogicalTag(t.ltcLt), c => ret(new logicalTagWithColor(t.ltcLt, c)))));
        return bindAsync(Misc.execTasks(colored), tags => ret(new logicalRule(ru.ruIdUserOwner, ru.ruPath, ru.ruRegExp, tags, ru.ruPatterns, ru.ruPatternsNeg, ru.ruPatternEnd,
            ru.ruShowPopup, ru.ruName, ru.ruRegExpInContent, ru.ruStartYear, ru.ruStartMonth, ru.ruStartDay, ru.ruEndYear, ru.ruEndMonth, ru.ruEndDay)));
    }

    /// <summary>A rule that gives the tags to what is added in the folder (and its subfolders when asked).</summary>
    internal sealed class AddRuleOnPathWorkflow<a, b> : FSharpFunc<Unit, FSharpAsync<logicalRule>>
    {
        public bool onSubfolders;
        public a pathInDbFormat;
        public b machineName;
        public FSharpList<phTag> tags;

        internal AddRuleOnPathWorkflow(bool onSubfolders, a pathInDbFormat, b machineName, FSharpList<phTag> tags)
        {
            this.onSubfolders = onSubfolders;
            this.pathInDbFormat = pathInDbFormat;
            this.machineName = machineName;
            this.tags = tags;
        }

        public override FSharpAsync<logicalRule> Invoke(Unit unitVar)
        {
            // A rule with only a folder condition and the tags: no patterns, no popup, owned by
            // the current user. Convert.ToString turns the path and the machine into strings.
            var workflow = new AddRuleWorkflow(null, null, FSharpOption<rulePath>.Some(new rulePath(Convert.ToString(pathInDbFormat), Convert.ToString(machineName), onSubfolders)), null,
                tags, new string[0], null, new string[0], false, Misc.getUid().udUid, false, false, false, false, false, false, false, false, null, null, null, null, null, null, null);
            // Returns the rule that was built, with its tag colours.
            return bindAsync(workflow.Invoke(null), res => withTagColors(workflow.rule));
        }
    }

    /// <summary>A rule that gives the tag to the files whose name holds the pattern.</summary>
    internal sealed class AddRuleOnFilePatternWorkflow<a> : FSharpFunc<Unit, FSharpAsync<FSharpList<logicalRule>>>
    {
        public a pattern;
        public phTag tag;

        internal AddRuleOnFilePatternWorkflow(a pattern, phTag tag)
        {
            this.pattern = pattern;
            this.tag = tag;
        }

        public override FSharpAsync<FSharpList<logicalRule>> Invoke(Unit unitVar)
        {
            // One pattern, searched in the file name only, with no folder condition and no popup.
            var workflow = new AddRuleWorkflow(null, null, null, null, FSharpList<phTag>.Cons(tag, FSharpList<phTag>.Empty), new[] { Convert.ToString(pattern) }, null, new string[0],
                false, Misc.getUid().udUid, false, false, true, false, false, false, false, false, null, null, null, null, null, null, null);
            // The coloured rule comes back as a one-element list.
            return bindAsync(workflow.Invoke(null), res =>
                bindAsync(withTagColors(workflow.rule), ru => ret(FSharpList<logicalRule>.Cons(ru, FSharpList<logicalRule>.Empty))));
        }
    }
}
