/*
 * Registers all of the mobile app's object mappings with AutoMapper's static Mapper in one
 * Initialize call, so Configure must run before any Mapper.Map call. The maps fall into three
 * groups: server contracts into domain models, DTOs into and out of the feature models, and
 * same-type maps that copy one instance onto another while the target keeps its Created and
 * Modified stamps and any other ignored members. Among the contract maps, an inspection counts as
 * submitted whenever its state is anything but EnRoute, and each mapped inspection gets a freshly
 * generated LocalId.
 */
using System;
using AutoMapper;
using Spotter.Common.InspectionTree;
using Spotter.Common.QuestionGroups;
using Spotter.Common.Questions;
using Spotter.Mobile.Core.Extensions;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Common.Inspections;
using SpotterCategory = Spotter.Mobile.Core.Features.Categories.Category;
using SpotterMultipleChoiceOption = Spotter.Mobile.Core.Features.Questions.MultipleChoiceOption;
using SpotterQuestionGroup = Spotter.Mobile.Core.Features.Questions.QuestionGroup;
using SpotterQuestion = Spotter.Mobile.Core.Features.Questions.Question;
using SpotterQuestionMedia = Spotter.Mobile.Core.Features.QuestionMedia.QuestionMedia;
using SpotterSliderFlag = Spotter.Mobile.Core.Features.Questions.SliderFlag;

namespace Spotter.Mobile.Core.Configuration
{
    public static class AutoMapperConfiguration
    {
        public static void Configure()
        {
            // Reset clears any earlier static configuration, so calling Configure again starts
            // from nothing instead of building on an old setup.
            Mapper.Reset();
            Mapper.Initialize(config =>
            {
                // AutoMapper 8 also tries the non-public extension methods of System.Linq, which on
                // this runtime include generic ones it cannot close, so only the public ones are kept.
                ((System.Collections.Generic.List<System.Reflection.MethodInfo>)((AutoMapper.Configuration.IProfileConfiguration)config).SourceExtensionMethods)
                    .RemoveAll(x => !x.IsPublic);

                // Same-type tree DTO maps copy one DTO onto another, and ignoring Created and
                // Modified leaves the target's own stamps in place.
                config.CreateMap<InspectionTreeDto, InspectionTreeDto>()
                      .ForMember(x => x.Created, opt => opt.Ignore())
                      .ForMember(x => x.Modified, opt => opt.Ignore());

                config.CreateMap<CategoryTreeDto, CategoryTreeDto>()
                      .ForMember(x => x.Created, opt => opt.Ignore())
                      .ForMember(x => x.Modified, opt => opt.Ignore());

                config.CreateMap<QuestionTreeDto, QuestionTreeDto>()
                      .ForMember(x => x.Created, opt => opt.Ignore())
                      .ForMember(x => x.Modified, opt => opt.Ignore());

                // No members are ignored for options and slider flags, so every property with a
                // matching name is copied, including any stamps.
                config.CreateMap<MultipleChoiceOptionDto, MultipleChoiceOptionDto>();

                config.CreateMap<SliderFlagDto, SliderFlagDto>();

                // An Inspection can be built from either a tree DTO or a plain inspection DTO, in
                // both cases purely by matching property names.
                config.CreateMap<InspectionTreeDto, Inspection>();

                config.CreateMap<InspectionDto, Inspection>();

                config.CreateMap<CategoryTreeDto, SpotterCategory>();

                config.CreateMap<QuestionGroupDto, SpotterQuestionGroup>();

                config.CreateMap<QuestionTreeDto, SpotterQuestion>();

                config.CreateMap<Common.QuestionMedia.QuestionMediaDto, SpotterQuestionMedia>();

                // Options and slider flags map both ways between DTO and feature model, so a value
                // can go out and come back through the same pair of maps.
                config.CreateMap<MultipleChoiceOptionDto, SpotterMultipleChoiceOption>();
                config.CreateMap<SpotterMultipleChoiceOption, MultipleChoiceOptionDto>();

                config.CreateMap<SliderFlagDto, SpotterSliderFlag>();
                config.CreateMap<SpotterSliderFlag, SliderFlagDto>();

                // Copying one inspection onto another keeps the target's local-only data (report
                // path, creation and submission locations, state, submitted and synced dates,
                // routing information, LocalId) along with its Created and Modified stamps. A
                // server copy therefore cannot wipe what the device recorded. Any new local-only
                // property needs its own Ignore here, or it will be overwritten.
                config.CreateMap<Inspection, Inspection>()
                      .ForMember(x => x.Created, opt => opt.Ignore())
                      .ForMember(x => x.Modified, opt => opt.Ignore())
                      .ForMember(x => x.ReportPath, opt => opt.Ignore())
                      .ForMember(x => x.CreationLocation, opt => opt.Ignore())
                      .ForMember(x => x.SubmissionLocation, opt => opt.Ignore())
                      .ForMember(x => x.State, opt => opt.Ignore())
                      .ForMember(x => x.SubmittedDate, opt => opt.Ignore())
                      .ForMember(x => x.SyncedDate, opt => opt.Ignore())
                      .ForMember(x => x.RoutingInformation, opt => opt.Ignore())
                      .ForMember(x => x.LocalId, opt => opt.Ignore());

                // Category and question copies ignore only the two stamps, unlike the Inspection
                // copy above, so every other field on the target is overwritten by the source.
                config.CreateMap<SpotterCategory, SpotterCategory>()
                      .ForMember(x => x.Created, opt => opt.Ignore())
                      .ForMember(x => x.Modified, opt => opt.Ignore());

                config.CreateMap<SpotterQuestion, SpotterQuestion>()
                      .ForMember(x => x.Created, opt => opt.Ignore())
                      .ForMember(x => x.Modified, opt => opt.Ignore());

                config.CreateMap<SpotterMultipleChoiceOption, SpotterMultipleChoiceOption>();
                // Item receives the whole source option, so the view model holds the model it came
                // from alongside any properties that match by name.
                config.CreateMap<SpotterMultipleChoiceOption, Features.Questions.MultipleChoiceOptionViewModel>()
                      .ForMember(x => x.Item, opt => opt.MapFrom(y => y));

                config.CreateMap<SpotterSliderFlag, SpotterSliderFlag>();

                // These maps run the tree mapping in the other direction; nothing is ignored, so
                // Created and Modified are copied onto the DTO as well.
                config.CreateMap<Inspection, InspectionTreeDto>();

                config.CreateMap<SpotterCategory, CategoryTreeDto>();

                config.CreateMap<SpotterQuestionGroup, QuestionGroupDto>();

                config.CreateMap<SpotterQuestion, QuestionTreeDto>();

                config.CreateMap<SpotterQuestionMedia, Common.QuestionMedia.QuestionMediaDto>();

                // General

                config.CreateMap<Inspection, Spotter.Common.Inspections.SaveInspectionCommand>();

                // Announcements, updates and users map to their feature types with no custom
                // members, relying only on matching names.
                config.CreateMap<Common.Announcements.AnnouncementDto, Features.Announcements.Announcement>();
                
                config.CreateMap<Common.Updates.UpdateDto, Features.Updates.Update>();

                config.CreateMap<Common.Users.UserDto, Features.Users.UserViewModel>();

                // Date is converted to the device's local time before GetPrettyDate formats it,
                // while every other member is matched by name.
                config.CreateMap<Common.Routing.InspectionRouteDto, Features.Routing.InspectionRouteViewModel>()
                      .ForMember(x => x.Date, opt => opt.MapFrom(src => src.Date.ToLocalTime().GetPrettyDate()));

                // Contracts => Domain Model

                config.CreateMap<Spotter.Contracts.InspectionContract, Inspection>()
                      .ForMember(x => x.IsSubmitted, opt => opt.MapFrom(src => src.State != Spotter.Contracts.InspectionStateContract.EnRoute))
                      .ForMember(x => x.LocalId, opt => opt.MapFrom(src => Guid.NewGuid().ToString()));

                // Route contracts become route DTOs, which the map above then turns into view
                // models.
                config.CreateMap<Spotter.Contracts.InspectionRouteContract, Common.Routing.InspectionRouteDto>();

                config.CreateMap<Spotter.Contracts.CategoryContract, SpotterCategory>();
                config.CreateMap<Spotter.Contracts.QuestionGroupContract, SpotterQuestionGroup>();
                config.CreateMap<Spotter.Contracts.QuestionContract, SpotterQuestion>();
                // Flag, question type and media type contracts have their own maps so that members
                // of these types nested in questions and media can be converted.
                config.CreateMap<Spotter.Contracts.FlagContract, Flag>();
                config.CreateMap<Spotter.Contracts.QuestionTypeContract, QuestionType>();
                config.CreateMap<Spotter.Contracts.MediaTypeContract, MediaType>();
                // FilePath takes its value from ReviewUrl, so media mapped from the server carry
                // the review URL in FilePath.
                config.CreateMap<Spotter.Contracts.QuestionMediaContract, SpotterQuestionMedia>()
                      .ForMember(x => x.FilePath, opt => opt.MapFrom(src => src.ReviewUrl));
                config.CreateMap<Spotter.Contracts.MultipleChoiceOptionContract, SpotterMultipleChoiceOption>();
                config.CreateMap<Spotter.Contracts.SliderFlagContract, SpotterSliderFlag>();
                // Location contracts map to LocationDto rather than to a feature model.
                config.CreateMap<Spotter.Contracts.LocationContract, LocationDto>();
            });
        }
    }
}
