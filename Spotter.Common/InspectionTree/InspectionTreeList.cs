/*
 * The result of an InspectionTreeListCommand: the inspection trees, plus lists of multiple choice
 * questions grouped by an endpoint key. GetEndpointUID builds that key from an endpoint URL.
 */
using System.Collections.Generic;
using Spotter.Common.Questions;

namespace Spotter.Common.InspectionTree
{
    public class InspectionTreeList
    {
        public List<InspectionTreeDto> InspectionTrees { get; set; } = new List<InspectionTreeDto>();
        public List<MultipleChoiceEndpointList> MultipleChoiceEndpointLists { get; set; } = new List<MultipleChoiceEndpointList>();
    }

    public class MultipleChoiceEndpointList
    {
        public string EndpointUID { get; set; }

        /// <summary>
        /// Splits the URL on '='. Where a piece ends with "datatypeid" or "listtypeid" (in any
        /// case), the next piece up to the first '&amp;' is the value. For example,
        /// "x?DataTypeId=7&amp;ListTypeId=3" gives the pieces "x?DataTypeId", "7&amp;ListTypeId"
        /// and "3", so the result is "7:3". The data type falls back to "5" and the list type to
        /// empty, so a URL with neither gives "5:".
        /// </summary>
        public static string GetEndpointUID(string EndpointURL)
        {
            string dtid = "5";
            string ltid = "";
            var segments = EndpointURL.Split('=');
            for (int i = 0; i < segments.Length; i++)
            {
                var p = segments[i];
                if (p.ToLower().EndsWith("datatypeid"))
                    dtid = segments[i + 1].Split('&')[0];

                if (p.ToLower().EndsWith("listtypeid"))
                    ltid = segments[i + 1].Split('&')[0];
            }

            return $"{dtid}:{ltid}";
        }


        /// <summary>
        /// The questions that share this endpoint key; the list starts empty.
        /// </summary>
        public List<QuestionDto> QuestionDto { get; set; } = new List<QuestionDto>();
    }
}
