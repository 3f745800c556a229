/*
 * A holder for a list of field report ids to import; the constructor starts it as an empty list.
 */
using System.Collections.Generic;

namespace Spotter.Common.FieldReports
{
    public class ImportFieldReportCommand
    {
        public ImportFieldReportCommand()
        {
            // Starting empty means callers can add ids without checking for null first.
            this.FieldReports = new List<int>();
        }

        public List<int> FieldReports { get; set; }
    }
}
