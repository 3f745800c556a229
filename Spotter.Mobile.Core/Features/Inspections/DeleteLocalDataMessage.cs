/*
 * An empty class with no members, so an instance carries nothing beyond its type.
 */
using Torvevik.Core.Common.Commands;
using Spotter.Common.Inspections;
using Torvevik.Core.Common.Logging;
using Torvevik.Core.Mobile.Common.Data;
using System.Linq.Expressions;
namespace Spotter.Mobile.Core.Features.Inspections
{
	public class DeleteLocalDataMessage
	{
	}
}
