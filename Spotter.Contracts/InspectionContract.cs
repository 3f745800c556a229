/*
 * Carries a whole inspection as one object graph: identity and ownership fields, creation and
 * submission locations, info questions, categories with their questions, routes, state and links.
 * Nullable IDs mark references that may be absent. AssignedToUserId and LastModifiedById are plain
 * ints, so an unset value reads as 0 rather than null.
 */
using System;
using System.Collections.Generic;

namespace Spotter.Contracts
{
    public class InspectionContract
    {
        public int Id { get; set; }
        public string InspectionGuid { get; set; }
        public int? TemplateId { get; set; }
        public int AssignedToUserId { get; set; }
        public int? DefaultReportId { get; set; }
        public int? CreationLocationId { get; set; }
        public int? SubmissionLocationId { get; set; }
        public int LastModifiedById { get; set; }
        public string Name { get; set; }
        public bool AllowCompletedCopies { get; set; }
        public bool RequireCopiedAcceptance { get; set; }
        public bool AllowRouting { get; set; }
        public bool HasRoutes { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }

        public LocationContract CreationLocation { get; set; }
        public LocationContract SubmissionLocation { get; set; }
        /// <summary>
        /// Info questions sit directly on the inspection, apart from the questions held inside each
        /// entry of Categories.
        /// </summary>
        public List<QuestionContract> Info { get; set; }
        public List<CategoryContract> Categories { get; set; }
        public List<InspectionRouteContract> Routes { get; set; }
        public InspectionStateContract State { get; set; }
        public string User { get; set; }
        public string ReviewUrl { get; set; }
        public string LogoUrl { get; set; }
        public string ETag { get; set; }


        public int PEDocTypeId{ get; set; }
        /// <summary>
        /// PEVaultContract lists inspections and this class lists vaults in PEVaults, so the two
        /// types can point at each other and form a cycle when both sides are filled.
        /// </summary>
        public int? PEVault_PEId { get; set; }

        public List<PEVaultContract> PEVaults { get; set; }

       
        /// <summary>
        /// These three nullable ints use expanded property syntax but behave as ordinary
        /// auto-properties with no extra logic.
        /// </summary>
        public int? PEImportType
        {
            get;

            set;
        }

        public int? PEDBConnectionID
        {
            get;

            set;
        }

        public int? PEDBExportTableID
        {
            get;

            set;
        }
        public string FieldReport { get; set; }
    }
}
