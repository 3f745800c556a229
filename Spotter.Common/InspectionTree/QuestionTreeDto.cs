/*
 * A question node that nests further question nodes as dependent and additional children, and
 * carries its media. The lists are not initialised, so each is null until set.
 */
using System.Collections.Generic;

using Spotter.Common.QuestionMedia;
using Spotter.Common.Questions;

namespace Spotter.Common.InspectionTree
{
    public class QuestionTreeDto : QuestionDto
    {

        public List<QuestionTreeDto> DependentQuestions { get; set; }
        
        public List<QuestionTreeDto> AdditionalQuestions { get; set; }
        
        public List<QuestionMediaDto> Media { get; set; }

    }
}
