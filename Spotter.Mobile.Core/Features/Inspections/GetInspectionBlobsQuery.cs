/*
 * Carries an inspection id for a query whose result is a list of InspectionBlob rows.
 */
using Torvevik.Core.Common.Queries;
using System.Collections.Generic;

namespace Spotter.Mobile.Core.Features.Inspections
{
	public class GetInspectionBlobsQuery : IQuery<List<InspectionBlob>>
	{
		public string InspectionId { get; set; }
	}
}
