/*
 * Works out progress for an inspection by counting all questions and answered questions across
 * info items, category questions and those dependent questions the injected handler reports as
 * enabled. It then lists the finished categories. A category is finished when it is not
 * applicable, or when each of its questions is complete and each enabled dependent question under
 * it is complete. An info marker category is appended when all info items are complete, and the
 * inspection is complete when the two counts match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvevik.Core.Common.Queries;
using Spotter.Mobile.Core.Features.Categories;
using Spotter.Mobile.Core.Features.Questions;
using Spotter.Mobile.Core.Extensions;

namespace Spotter.Mobile.Core.Features.Inspections
{
	public class GetInspectionStatusQueryHandler : IQueryHandler<GetInspectionStatusQuery, InspectionStatus>
	{
		private readonly IQueryHandler<IsDependentQuestionEnabledQuery, bool> isDependentEnabledHandler;
		public GetInspectionStatusQueryHandler(IQueryHandler<IsDependentQuestionEnabledQuery, bool> isDependentEnabledHandler)
		{
			this.isDependentEnabledHandler = isDependentEnabledHandler;
		}
		public InspectionStatus Execute(GetInspectionStatusQuery request)
		{
			var result = new InspectionStatus();
			var inspection = request.Inspection;

			var info = inspection.Info.ToList();
			var categories = inspection.Categories.ToList();
			var dependentQuestions = new List<Question>();
			// Only categories that are applicable are searched here, so a dependent question in a
			// not-applicable category adds to neither count. A disabled dependent question also
			// adds to neither.
			foreach (var q in categories.Where(x => !x.IsNotApplicable).SelectMany(x => x.Questions))
			{
				foreach (var dq in q.DependentQuestions)
				{
					// The handler receives the dependent question, its parent question and the
					// whole inspection, so enablement may depend on answers elsewhere.
					var include = isDependentEnabledHandler.Execute(new IsDependentQuestionEnabledQuery(dq, q, inspection));
					if (include)
					{
						dependentQuestions.Add(dq);
					}
				}
			}
			// Every question of a not-applicable category counts as answered, plus the completed
			// questions of the other categories.
			// Example: a not-applicable category of 4 plus 3 of 5 complete elsewhere gives 7.
			int answeredCategoryQuestions = 0;
			foreach (var cat in categories)
			{
				if (cat.IsNotApplicable)
				{
					answeredCategoryQuestions += cat.Questions.Count;
				}
				else 
				{
					answeredCategoryQuestions += cat.Questions.Count(x => x.IsComplete());
				}
			}


			// Example: 2 info items, 9 category questions and 1 enabled dependent question give
			// 12.
			result.TotalQuestions =
				info.Count
				+ categories.SelectMany(x => x.Questions).Count()
				+ dependentQuestions.Count;

			result.TotalAnswered =
				info.Count(x => x.IsComplete())
				+ answeredCategoryQuestions
				+ dependentQuestions.Count(x => x.IsComplete());

			result.CompleteCategories = inspection.Categories
				.Where
				(
					x => x.IsNotApplicable
					||
					x.Questions.All
					(
						y =>
						{
							var complete = y.IsComplete();
							if (!complete) return false;
							foreach (var dq in y.DependentQuestions)
							{
								// The enabled check is repeated here rather than reusing the
								// earlier list, because completeness is judged per question.
								var enabled = isDependentEnabledHandler.Execute(new IsDependentQuestionEnabledQuery(dq, y, inspection));
								if (enabled)
								{
									if (!dq.IsComplete())
									{
										return false;
									}
								}
							}
							return true;
						}
					)
				)
				.ToList();

			// With no info items, All returns true, so the marker is still added.
			if (inspection.Info.All(y => y.IsComplete()))
			{
				// A bare Category with IsInfo set stands for the info section in the list.
				result.CompleteCategories.Add(new Category { IsInfo = true });
			}

			result.InspectionComplete = result.TotalQuestions == result.TotalAnswered;

			return result;
		}
	}
}
