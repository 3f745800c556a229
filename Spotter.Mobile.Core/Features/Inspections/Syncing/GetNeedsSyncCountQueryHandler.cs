/*
 * Counts the inspections that still need syncing. When a manual sync is asked for while offline,
 * it first shows the user an error. It loads every inspection through the injected
 * GetInspectionsQuery handler and counts those that are submitted but neither synced nor
 * synchronizing, plus any that are routed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Torvevik.Core.Common.Queries;
using Spotter.Common.Inspections;

namespace Spotter.Mobile.Core.Features.Inspections.Syncing
{
    public class GetNeedsSyncCountQueryHandler : IQueryHandler<GetNeedsSyncCountQuery, int>
    {
        private readonly IAlertView alertView;

        private readonly IQueryHandler<GetInspectionsQuery, List<Inspection>>
            getInspectionsHandler;

        public GetNeedsSyncCountQueryHandler(
            IAlertView alertView,
            IQueryHandler<GetInspectionsQuery, List<Inspection>> getInspectionsHandler
        )
        {
            this.alertView = alertView;
            this.getInspectionsHandler = getInspectionsHandler;
        }

        public int Execute(GetNeedsSyncCountQuery request)
        {
            // The offline warning does not stop the count, so offline callers still get a number.
            if (!App.IsOnline && request.IsManualSync)
            {
                alertView.ShowError("You are currently offline, and your inspections cannot be synced right now. " +
                                    "Please connect to the Internet and try again.", "OK");
            }

            var inspections = getInspectionsHandler.Execute(new GetInspectionsQuery());

            // A routed inspection counts even when Synced, a submitted one in state Synced does
            // not, and one meeting both conditions counts once.
            return inspections.Count(x =>
            {
                return (x.IsSubmitted && x.State != InspectionState.Synced &&
                        x.State != InspectionState.Synchronizing) || x.IsRouted;
            });
        }
    }
}
