/*
 * Lists the eight question kinds that QuestionContract.Type selects; YesNo is 0 and the default.
 */
using System;

namespace Spotter.Contracts
{
    public enum QuestionTypeContract
    {
        YesNo,
        MultipleChoice,
        TextField,
        Slider,
        DateTime,
        Media,
        Signature,
        Location
    }
}
