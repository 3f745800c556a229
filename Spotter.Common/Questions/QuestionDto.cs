/*
 * One question and its answer. The common fields come first. Each question type then has its own
 * group of settings, and these are mostly nullable so that other types can leave them empty.
 * Counts, PE export settings and later flags follow. QuestionTreeDto extends it into a tree, and
 * MultipleChoiceEndpointList groups it by endpoint key.
 */
using System;
using System.Collections.Generic;

namespace Spotter.Common.Questions
{
    public class QuestionDto
    {
        /// <summary>
        /// Only the two option lists and SliderFlags start empty. Every other reference member,
        /// including MultipleChoiceDependentOption and AnswerLocation, starts null.
        /// </summary>
        public QuestionDto()
        {
            this.MultipleChoiceOptions = new List<MultipleChoiceOptionDto>();
            this.MultipleChoiceOptionsList = new List<MultipleChoiceOptionDto>();
            this.SliderFlags = new List<SliderFlagDto>();
        }

        #region Original QuestionDto properties
        public int Id { get; set; }

        public int? InspectionId { get; set; }

        public int? CategoryId { get; set; }

        public int? QuestionGroupId { get; set; }
        /// <summary>
        /// A client guid, matching QuestionGroupDto.ClientId, beside the integer group id.
        /// </summary>
        public Guid? QuestionGroupClientId { get; set; }

        /// <summary>
        /// AnswerLocationId and AnswerLocation below describe the same location, one by id and one
        /// as an object; neither is set here.
        /// </summary>
        public int? AnswerLocationId { get; set; }

        public int? AnsweredById { get; set; }

        public int SortOrder { get; set; }

        public String Text { get; set; }

        public String Tag { get; set; }

        /// <summary>
        /// The answer is stored as a string, whatever the question type.
        /// </summary>
        public String Answer { get; set; }

        public String FilePath { get; set; }

        public LocationDto AnswerLocation { get; set; }

        public bool IsNotApplicable { get; set; }

        public Flag Flag { get; set; }

        public bool AllowNotApplicable { get; set; }

        public DateTime Created { get; set; }

        public DateTime Modified { get; set; }

        public QuestionType Type { get; set; }

        public QuestionRole Role { get; set; }

        public String Slug { get; set; }

        public bool IsDeleted { get; set; }

        /// <summary>
        /// Parent ids that match the AdditionalQuestions and DependentQuestions lists of
        /// QuestionTreeDto.
        /// </summary>
        public int? AdditionalParentId { get; set; }

        public int? DependentParentId { get; set; }


        #endregion


        #region Date CustomProperties
        /// <summary>
        /// Date settings, all nullable, so questions of other types leave them null.
        /// </summary>
        public DateTimeType? DateType { get; set; }
        public DateTime? DateMinDate { get; set; }
        public DateTime? DateMaxDate { get; set; }
        public DateTime? DateDefaultDate { get; set; }
        public DateTime? DateDependentMinDate { get; set; }
        public DateTime? DateDependentMaxDate { get; set; }
        #endregion

        
        #region Media CustomProperties
        public bool? MediaAllowMultiple { get; set; }
        public bool? MediaRequireTitle { get; set; }
        public MediaType? MediaMediaType { get; set; }
        #endregion


        #region MultipleChoice CustomProperties
        public bool? MultipleChoiceAllowOther { get; set; }
        public string MultipleChoiceOtherLabel { get; set; }
        /// <summary>
        /// Both the dependent option id and the option object below are kept; they are not kept in
        /// step here.
        /// </summary>
        public int? MultipleChoiceDependentOptionId { get; set; }
        public bool? MultipleChoiceAllowMultipleAnswers { get; set; }
        /// <summary>
        /// An endpoint URL of this kind is what MultipleChoiceEndpointList.GetEndpointUID turns
        /// into a key such as "7:3".
        /// </summary>
        public string MultipleChoiceOptionsEndpointUrl { get; set; }

        public List<MultipleChoiceOptionDto> MultipleChoiceOptions { get; set; }
        public List<MultipleChoiceOptionDto> MultipleChoiceOptionsList { get; set; }
        public MultipleChoiceOptionDto MultipleChoiceDependentOption { get; set; }
        #endregion


        #region YesNo CustomProperties
        /// <summary>
        /// Nullable flags, so that a yes or no answer with no flag set can be told apart from one
        /// that has a Flag value.
        /// </summary>
        public Flag? YesNoYesFlag { get; set; }
        public Flag? YesNoNoFlag { get; set; }
        public bool? YesNoDefaultToYes { get; set; }
        public bool? YesNoDefaultToNo { get; set; }
        public string YesNoYesLabel { get; set; }
        public string YesNoNoLabel { get; set; }
        public bool? YesNoDependentIsYes { get; set; }
        #endregion


        #region Slider CustomProperties
        /// <summary>
        /// Slider bounds and step, all nullable. SliderFlags below holds ranges, each with
        /// MinValue, MaxValue and a Flag.
        /// </summary>
        public double? SliderMinValue { get; set; }
        public double? SliderMaxValue { get; set; }
        public double? SliderIncrementValue { get; set; }
        public double? SliderDependentMaxValue { get; set; }
        public double? SliderDefaultValue { get; set; }
        public double? SliderDependentMinValue { get; set; }

        public List<SliderFlagDto> SliderFlags { get; set; }
        #endregion


        #region Text CustomProperties
        /// <summary>
        /// A nullable limit, so null means no limit has been set, as distinct from 0.
        /// </summary>
        public int? TextCharacterLimit { get; set; }
        public bool? TextUseTextArea { get; set; }
        public bool? TextIsNumeric { get; set; }
        public string TextDefaultValue { get; set; }
        public string TextDependentValue { get; set; }
        public string TextDefaultValueEndpointUrl { get; set; }
        #endregion


        #region Location CustomProperties
        public LocationType? LocationType { get; set; }
        public LocationMeasurementUnit? LocationMeasurementUnit { get; set; }
        #endregion


        #region Computed Properties
        /// <summary>
        /// Plain settable fields, not computed by anything in this class.
        /// </summary>
        public int AdditionalQuestionCount { get; set; }
        public int DependentQuestionCount { get; set; }
        public bool HasInvalidEndpoint { get; set; }
        #endregion

        #region PE Properties
        public int PEIndexTypeId { get; set; }
        public String PEDBExportColumn { get; set; }
        #endregion

        #region Release 15 updates
        /// <summary>
        /// A non-nullable bool, so it defaults to false, unlike the nullable multiple choice
        /// settings above.
        /// </summary>
        public bool MultipleChoiceAllowTextEntry { get; set; }
        #endregion
        public string AcknowledgementText { get; set; }
        #region Release 16 updates
        public string Hint { get; set; }
        #endregion

        #region Release 17 updates
        public bool IsDocumentNote { get; set; }
        public String FieldReportColumn { get; set; }
        #endregion
    }
}
