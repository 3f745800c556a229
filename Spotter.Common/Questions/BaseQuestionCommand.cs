/*
 * Abstract base for question save commands, holding every field such a command may carry:
 * identity, inspection and category links, answer data and parent links, then settings for date,
 * time, media, multiple-choice, yes/no, slider and text questions. It is abstract, so it is only
 * used through derived command types. The constructor starts both option lists empty.
 */
using System.Collections.Generic;

namespace Spotter.Common.Questions
{
    public abstract class BaseQuestionCommand
    {
        protected BaseQuestionCommand()
        {
            // Both lists start empty, so code can add options or flags straight after construction
            // without a null check. The public setters can still replace them with null.
            MultipleChoiceOptions = new List<MultipleChoiceOptionDto>();
            SliderFlags = new List<SliderFlagDto>();
        }

        public int Id { get; set; }
        public int? InspectionId { get; set; }
        public int? CategoryId { get; set; }
        public string Text { get; set; }
        public string Tag { get; set; }
        public string Answer { get; set; }
        public string FilePath { get; set; }
        public bool AllowNotApplicable { get; set; }
        public QuestionType Type { get; set; }
        public QuestionRole Role { get; set; }
        /// <summary>
        /// AdditionalParentId and DependentParentId are separate nullable links, so a question can
        /// set neither, one or both.
        /// </summary>
        public int? AdditionalParentId { get; set; }
        public int? DependentParentId { get; set; }
        public QuestionType? ParentType { get; set; }

        //Date Question
        public DateTimeType? DateType { get; set; }
        public System.DateTime? DateMinDate { get; set; }
        public System.DateTime? DateMaxDate { get; set; }
        public System.DateTime? DateDefaultDate { get; set; }
        public System.DateTime? DateDependentMinDate { get; set; }
        public System.DateTime? DateDependentMaxDate { get; set; }

       
        /// <summary>
        /// Time bounds are plain strings rather than DateTime, so this type does not check their
        /// format.
        /// </summary>
        public string TimeMinTime { get; set; }
        public string TimeMaxTime { get; set; }
        public string TimeDefaultTime { get; set; }
        public string TimeDependentMinTime { get; set; }
        public string TimeDependentMaxTime { get; set; }

       
        //Media Question
        public bool? MediaAllowMultiple { get; set; }
        public bool? MediaRequireTitle { get; set; }
        public MediaType? MediaMediaType { get; set; }





        //Multiple Choice Question
        public bool? MultipleChoiceAllowOther { get; set; }
        public string MultipleChoiceOtherLabel { get; set; }
        public int? MultipleChoiceDependentOptionId { get; set; }
        public bool? MultipleChoiceAllowMultipleAnswers { get; set; }
        public string MultipleChoiceOptionsEndpointUrl { get; set; }

        public List<MultipleChoiceOptionDto> MultipleChoiceOptions { get; set; }

        //YesNo Question
        public Flag? YesNoYesFlag { get; set; }
        public Flag? YesNoNoFlag { get; set; }
        public bool? YesNoDefaultToYes { get; set; }
        public bool? YesNoDefaultToNo { get; set; }
        public string YesNoYesLabel { get; set; }
        public string YesNoNoLabel { get; set; }
        public bool? YesNoDependentIsYes { get; set; }


        //Slider Question
        public double? SliderMinValue { get; set; }
        public double? SliderMaxValue { get; set; }
        public double? SliderIncrementValue { get; set; }
        public double? SliderDependentMaxValue { get; set; }
        public double? SliderDefaultValue { get; set; }
        public double? SliderDependentMinValue { get; set; }
        public List<SliderFlagDto> SliderFlags { get; set; }

        //Text Question
        public int? TextCharacterLimit { get; set; }
        public bool? TextUseTextArea { get; set; }
        public bool? TextIsNumeric { get; set; }
        public string TextDefaultValue { get; set; }
        public string TextDependentValue { get; set; }
        public string TextDefaultValueEndpointUrl { get; set; }
        public LocationMeasurementUnit? LocationMeasurementUnit { get; set; }   
        
        /// <summary>
        /// PEIndexTypeId is not nullable, so when it is not set it reads as 0 rather than null.
        /// </summary>
        public int PEIndexTypeId { get; set; }

        public string PEDBExportColumn { get; set; }

        /// <summary>
        /// The other multiple-choice settings are nullable, but this flag is a plain bool, so when
        /// unset it is false rather than null.
        /// </summary>
        public bool MultipleChoiceAllowTextEntry { get; set; }


        public string AcknowledgementText { get; set; }
        public string Hint { get; set; }
        public bool IsDocumentNote { get; set; }
        public string FieldReportColumn { get; set; }
    }

}
