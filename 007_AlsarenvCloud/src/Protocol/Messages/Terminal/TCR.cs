/*
 * Provides shared, prebuilt result messages for terminal requests: one OKResult and a set of
 * ErrorResult instances, each pairing a code from the private TCRFailCode enum with fixed text.
 * Every property is a get-only static with an initializer, so it is built once and returns the
 * same instance on every read. Callers therefore share these objects rather than building new
 * ones.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Terminal
{
    class TCR
    {
        public static OKResult OK { get; } = new OKResult();

        public static ErrorResult SessionUnauthenticated { get; } = new ErrorResult((int)TCRFailCode.SessionUnauthenticated, "Session unauthenticated.");

        public static ErrorResult AccountUnauthenticated { get; } = new ErrorResult((int)TCRFailCode.AccountUnauthenticated, "Account unauthenticated.");

        public static ErrorResult LeafUnauthenticated { get; } = new ErrorResult((int)TCRFailCode.LeafUnauthenticated, "Leaf unauthenticated.");

        public static ErrorResult GetWorkOrdersFailed { get; } = new ErrorResult((int)TCRFailCode.GetWorkOrdersFail, "get workorders failed.");

        public static ErrorResult OutOfWorkOrderNumber { get; } = new ErrorResult((int)TCRFailCode.OutOfWorkOrderNumber, "out of workorder number.");

        public static ErrorResult UpdateWorkOrderStateFailed { get; } = new ErrorResult((int)TCRFailCode.UpdateWorkOrderStateFailed, "update workorder state failed");
        public static ErrorResult TerminalChanged { get; } = new ErrorResult((int)TCRFailCode.TerminalChanged, "terminal changed");

        public static ErrorResult GetDiagnosisPackagesFailed { get; } = new ErrorResult((int)TCRFailCode.GetDiagnosisPackagesFailed, "get diagnosis packages failed");

        public static ErrorResult GetDiagnosisDoctorsFailed { get; } = new ErrorResult((int)TCRFailCode.GetDiagnosisDoctorsFailed, "get diagnosis doctors failed");

        public static ErrorResult CreateWorkOrderFailed { get; } = new ErrorResult((int)TCRFailCode.CreateWorkOrderFailed, "create workorder failed");

        /// <summary>
        /// From here on the properties are typed as Message, so a caller that needs ErrorResult
        /// members must cast them.
        /// </summary>
        public static Message LoadWorkOrdersFailed { get; } = new ErrorResult((int)TCRFailCode.LoadWorkOrdersFailed, "load workorder failed");

        public static Message RefreshWorkOrderStateFailed { get; } = new ErrorResult((int)TCRFailCode.RefreshWorkOrderStateFailed, "refresh workorder state failed");

        public static Message LoadWorkOrderDetailsFailed { get; } = new ErrorResult((int)TCRFailCode.LoadWorkOrderDetailsFailed, "load workorder details failed");

        public static Message GetOrCreateWorkOrderIdFailed { get; } = new ErrorResult((int)TCRFailCode.GetOrCreateWorkOrderIdFailed, "get or create workorder id failed");
        public static Message GetMedicalRecordsFailed { get; } = new ErrorResult((int)TCRFailCode.GetMedicalRecordsFailed, "get medical records failed");

        public static Message GetTerminalRecordFailed { get; } = new ErrorResult((int)TCRFailCode.GetTerminalRecordFailed, "get terminal record failed");

        public static Message DeleteWorkOrderFailed { get; } = new ErrorResult((int)TCRFailCode.DeleteWorkOrderFailed, "remove work order by id failed");

        public static Message FindPatientNameByIdentityCardIdFailed { get; } = new ErrorResult((int)TCRFailCode.FindPatientNameByIdentityCardIdFailed, "Find patient name by identity card id failed");

        /// <summary>
        /// Codes start at int.MinValue and rise by one per member. SessionUnauthenticated is
        /// -2147483648, AccountUnauthenticated is -2147483647, and
        /// FindPatientNameByIdentityCardIdFailed, the eighteenth member, is -2147483631. Inserting
        /// a member mid-list shifts every later code, so appending keeps existing codes unchanged.
        /// </summary>
        private enum TCRFailCode
        {
            SessionUnauthenticated = int.MinValue,
            AccountUnauthenticated,
            LeafUnauthenticated,
            GetWorkOrdersFail,
            OutOfWorkOrderNumber,
            UpdateWorkOrderStateFailed,
            TerminalChanged,
            GetDiagnosisPackagesFailed,
            GetDiagnosisDoctorsFailed,
            CreateWorkOrderFailed,
            LoadWorkOrdersFailed,
            RefreshWorkOrderStateFailed,
            LoadWorkOrderDetailsFailed,
            GetOrCreateWorkOrderIdFailed,
            GetMedicalRecordsFailed,
            GetTerminalRecordFailed,
            DeleteWorkOrderFailed,
            FindPatientNameByIdentityCardIdFailed,
        }
    }
}
