/*
 * Mutable model of one question: its definition, per-type settings, current answer and flag, and
 * nested question lists. Type-prefixed properties apply to the matching QuestionType. The
 * Dependent-prefixed ones hold the condition tested against a parent's answer by
 * IsDependentQuestionEnabledQueryHandler. Answer is a string that handlers read according to Type.
 */
using System;
using System.Xml.Serialization;
using AutoMapper;
using Spotter.Common.Questions;
using System.Collections.Generic;
using Spotter.Mobile.Core.Extensions;

namespace Spotter.Mobile.Core.Features.Questions
{
    public class Question
    {
        /// <summary>
        /// All lists start empty, so handlers can iterate and call Remove on them without null
        /// checks unless a caller replaces them.
        /// </summary>
        public Question()
        {
            DependentQuestions = new List<Question>();
            AdditionalQuestions = new List<Question>();
            MultipleChoiceOptions = new List<MultipleChoiceOption>();
            SliderFlags = new List<SliderFlag>();
            Media = new List<QuestionMedia.QuestionMedia>();
        }

        public int Id { get; set; }

        public int? InspectionId { get; set; }

        public int? CategoryId { get; set; }

        public int? QuestionGroupId { get; set; }

        public Guid? QuestionGroupClientId { get; set; }

        public int? AnsweredById { get; set; }

        public int? AdditionalParentId { get; set; }

        public int? DependentParentId { get; set; }

        public int SortOrder { get; set; }

        public string Text { get; set; }

        public string Tag { get; set; }

        public bool AllowNotApplicable { get; set; }

        /// <summary>
        /// Null means unanswered. Depending on Type, handlers read it as text, a double, a date, a
        /// yes/no label, or option texts joined with "##||##".
        /// </summary>
        public string Answer { get; set; }

        public LocationDto AnswerLocation { get; set; }

        /// <summary>
        /// When true, no flag is set and dependents are disabled, whatever Answer holds.
        /// </summary>
        public bool IsNotApplicable { get; set; }

        /// <summary>
        /// Recomputed by SetSliderFlagCommandHandler, which resets it to Flag.None first.
        /// </summary>
        public Flag Flag { get; set; }

        public DateTime Created { get; set; }

        public DateTime Modified { get; set; }

        public QuestionType Type { get; set; }

        public QuestionRole Role { get; set; }

        public string Slug { get; set; }

        public bool NeedsAcceptance { get; set; }

        public DateTimeType? DateType { get; set; }

        public DateTime? DateMinDate { get; set; }

        public DateTime? DateMaxDate { get; set; }

        public DateTime? DateDefaultDate { get; set; }

        /// <summary>
        /// Lower end of the inclusive range a parent's date answer must reach; it is compared by
        /// date, time or full value according to DateType.
        /// </summary>
        public DateTime? DateDependentMinDate { get; set; }

        public DateTime? DateDependentMaxDate { get; set; }

        public bool? MediaAllowMultiple { get; set; }

        public bool? MediaRequireTitle { get; set; }

        public MediaType? MediaMediaType { get; set; }

        public bool? MultipleChoiceAllowOther { get; set; }

        public string MultipleChoiceOtherLabel { get; set; }

        public bool? MultipleChoiceAllowMultipleAnswers { get; set; }

        public string MultipleChoiceOptionsEndpointUrl { get; set; }

        public Flag? YesNoYesFlag { get; set; }

        public Flag? YesNoNoFlag { get; set; }

        /// <summary>
        /// If both this and YesNoDefaultToNo are true, SaveNewQuestionCommandHandler picks the yes
        /// label.
        /// </summary>
        public bool? YesNoDefaultToYes { get; set; }

        public bool? YesNoDefaultToNo { get; set; }

        /// <summary>
        /// Yes/no and checkbox answers are these label strings, so flag, default and dependency
        /// checks all compare Answer against them.
        /// </summary>
        public string YesNoYesLabel { get; set; }

        public string YesNoNoLabel { get; set; }

        /// <summary>
        /// Null means this question is never enabled as a dependent of a yes/no or checkbox parent.
        /// </summary>
        public bool? YesNoDependentIsYes { get; set; }

        public double? SliderMinValue { get; set; }

        public double? SliderMaxValue { get; set; }

        public double? SliderIncrementValue { get; set; }

        /// <summary>
        /// Inclusive upper bound on the parent's slider answer; a null bound disables the
        /// dependent.
        /// </summary>
        public double? SliderDependentMaxValue { get; set; }

        public double? SliderDefaultValue { get; set; }

        public double? SliderDependentMinValue { get; set; }

        public int? TextCharacterLimit { get; set; }

        public bool? TextUseTextArea { get; set; }

        public string TextDefaultValue { get; set; }

        public string TextDependentValue { get; set; }

        public bool? TextIsNumeric { get; set; }

        public LocationType? LocationType { get; set; }

        public LocationMeasurementUnit? LocationMeasurementUnit { get; set; }

        /// <summary>
        /// DeleteQuestionCommandHandler removes questions from this list by reference.
        /// </summary>
        public List<Question> DependentQuestions { get; set; }

        public List<Question> AdditionalQuestions { get; set; }

        /// <summary>
        /// A null value forces this question enabled under a multiple-choice parent; otherwise its
        /// Text must match the parent's answer.
        /// </summary>
        public MultipleChoiceOption MultipleChoiceDependentOption { get; set; }

        public List<MultipleChoiceOption> MultipleChoiceOptions { get; set; }

        /// <summary>
        /// Checked in list order by SetSliderFlagCommandHandler, and the last matching range sets
        /// the flag.
        /// </summary>
        public List<SliderFlag> SliderFlags { get; set; }

        public List<QuestionMedia.QuestionMedia> Media { get; set; }

        public bool HasInvalidEndpoint { get; set; }

		public int PEIndexTypeId { get; set; }

		public string PEDBExportColumn { get; set; }

       public bool MultipleChoiceAllowTextEntry { get; set; }

        public string AcknowledgementText { get; set; }

        public string Hint { get; set; }

        public bool IsDocumentNote { get; set; }

        public string FieldReportColumn { get; set; }

    }
}
