/*
 * Describes a question of any type in one flat shape: shared fields first, then groups of nullable
 * settings whose names start with a question type, such as Date, Media, MultipleChoice, YesNo,
 * Slider, Text and Location. Questions nest through DependentQuestions and AdditionalQuestions,
 * and DependentParentId and AdditionalParentId hold a parent's Id. Answer is one string whatever
 * the Type, with media attached through Media and a position through AnswerLocation.
 */
using System;
using System.Collections.Generic;

namespace Spotter.Contracts
{
    public class QuestionContract
    {
        public int Id { get; set; }

        /// <summary>
        /// CategoryId and QuestionGroupId are both nullable, so a question can carry either, both
        /// or neither.
        /// </summary>
        public int? CategoryId { get; set; }

        public int? QuestionGroupId { get; set; }

        public int? AdditionalParentId { get; set; }

        public int? DependentParentId { get; set; }

        public int? AnswerLocationId { get; set; }

        public int? AnsweredById { get; set; }

        public int SortOrder { get; set; }

        public string Text { get; set; }

        public string Tag { get; set; }

        /// <summary>
        /// Every answer type is held as text here, so a numeric or date answer must be formatted
        /// into this string and parsed back from it elsewhere.
        /// </summary>
        public string Answer { get; set; }

        public string FilePath { get; set; }

        public LocationContract AnswerLocation { get; set; }

        public bool IsNotApplicable { get; set; }

        public bool AllowNotApplicable { get; set; }

        /// <summary>
        /// Flag and YesNoYesFlag are non-nullable and default to None, whereas YesNoNoFlag is
        /// nullable, so an unset No flag reads as null rather than None.
        /// </summary>
        public FlagContract Flag { get; set; }

        public QuestionTypeContract Type { get; set; }

        public QuestionRoleContract Role { get; set; }

        public string Slug { get; set; }

        public List<QuestionContract> DependentQuestions { get; set; }

        public List<QuestionContract> AdditionalQuestions { get; set; }

        public List<QuestionMediaContract> Media { get; set; }

        public string ReviewUrl { get; set; }

        public DateTimeTypeContract? DateType { get; set; }

        /// <summary>
        /// Each date bound is nullable, so an unset minimum or maximum reads as null rather than
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? DateMinDate { get; set; }

        public DateTime? DateMaxDate { get; set; }

        public DateTime? DateDefaultDate { get; set; }

        public DateTime? DateDependentMinDate { get; set; }

        public DateTime? DateDependentMaxDate { get; set; }

        public bool? MediaAllowMultiple { get; set; }

        public bool? MediaRequireTitle { get; set; }

        public MediaTypeContract? MediaMediaType { get; set; }

        public bool? MultipleChoiceAllowOther { get; set; }

        public string MultipleChoiceOtherLabel { get; set; }

        /// <summary>
        /// MultipleChoiceDependentOptionId and MultipleChoiceDependentOption hold the same option
        /// as an Id and as an object; nothing in this class keeps them in step.
        /// </summary>
        public int? MultipleChoiceDependentOptionId { get; set; }

        public bool? MultipleChoiceAllowMultipleAnswers { get; set; }

        public string MultipleChoiceOptionsEndpointUrl { get; set; }

        /// <summary>
        /// The inline option list and MultipleChoiceOptionsEndpointUrl are separate members, and
        /// both can be set at once.
        /// </summary>
        public List<MultipleChoiceOptionContract> MultipleChoiceOptions { get; set; }

        public MultipleChoiceOptionContract MultipleChoiceDependentOption { get; set; }

        public FlagContract YesNoYesFlag { get; set; }

        public FlagContract? YesNoNoFlag { get; set; }

        /// <summary>
        /// YesNoDefaultToYes and YesNoDefaultToNo are separate nullable flags; nothing in this
        /// class makes them exclusive.
        /// </summary>
        public bool? YesNoDefaultToYes { get; set; }

        public bool? YesNoDefaultToNo { get; set; }

        public string YesNoYesLabel { get; set; }

        public string YesNoNoLabel { get; set; }

        public bool? YesNoDependentIsYes { get; set; }

        /// <summary>
        /// Slider values are doubles, so stepping from 0 to 1 by 0.1 yields ten steps only up to
        /// floating-point rounding.
        /// </summary>
        public double? SliderMinValue { get; set; }

        public double? SliderMaxValue { get; set; }

        public double? SliderIncrementValue { get; set; }

        public double? SliderDependentMaxValue { get; set; }

        public double? SliderDefaultValue { get; set; }

        public double? SliderDependentMinValue { get; set; }

        /// <summary>
        /// Each SliderFlagContract maps a MinValue to MaxValue band onto a flag level; this list
        /// does not order the bands or check them for overlap.
        /// </summary>
        public List<SliderFlagContract> SliderFlags { get; set; }

        /// <summary>
        /// A null limit means no limit was set, while 0 is a distinct value that this class does
        /// not interpret.
        /// </summary>
        public int? TextCharacterLimit { get; set; }

        public bool? TextUseTextArea { get; set; }

        public bool? TextIsNumeric { get; set; }

        public string TextDefaultValue { get; set; }

        public string TextDependentValue { get; set; }

        public string TextDefaultValueEndpointUrl { get; set; }

        public LocationTypeContract? LocationType { get; set; }

        public LocationMeasurementUnitContract? LocationMeasurementUnit { get; set; }

        /// <summary>
        /// PEIndexTypeId is a plain int, so an unset value reads as 0, unlike the nullable IDs
        /// above.
        /// </summary>
        public int PEIndexTypeId { get; set; }

        public string PEDBExportColumn { get; set; }

        /// <summary>
        /// This bool defaults to false, while MultipleChoiceAllowOther above is nullable and
        /// defaults to null.
        /// </summary>
        public bool MultipleChoiceAllowTextEntry { get; set; }

        public string AcknowledgementText { get; set; }

        public string Hint { get; set; }

        public bool IsDocumentNote { get; set; }


        public string FieldReportColumn { get; set; }
    }
}
