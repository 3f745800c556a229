/*
 * Question roles; Preset, CustomAdditional and GeneralInfo alias Additional, SharedAdditional and
 * Info, so each pair stores one value.
 */
namespace Spotter.Common.Questions
{
    public enum QuestionRole
    {
        Category = 0,
        Additional,
        Dependent,
        Info,
        SharedAdditional,
        /// <summary>
        /// Answer is set to 5, the value right after SharedAdditional's 4.
        /// </summary>
        Answer = 5,
        Preset = Additional,
        CustomAdditional = SharedAdditional,
        GeneralInfo = Info
    }
}
