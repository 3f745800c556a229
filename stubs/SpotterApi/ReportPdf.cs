// Stands in for the Spotter web API's report rendering (POST inspection/report): a plain PDF of a
// stored inspection, written with PdfPig.
using System.Collections.Generic;
using System.Linq;
using Spotter.Common.InspectionTree;
using Spotter.Common.Questions;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace SpotterApi
{
    /// <summary>
    /// One line each: the inspection's name; its tenant, state, date and number of media files;
    /// its info answers; then every category in order with its questions (dependent and
    /// additional ones indented), their answers and media counts.
    /// </summary>
    public static class ReportPdf
    {
        private const double Top = 800;
        private const double Bottom = 40;
        private const double Line = 16;

        public static byte[] Build(InspectionTreeDto inspection, string tenantName)
        {
            var lines = new List<(string Text, double Indent, int Size)>
            {
                (inspection.Name, 0, 16),
                ($"{tenantName}, {inspection.State}, {inspection.SubmittedDate ?? inspection.Modified:u}, {MediaCount(inspection.Info.Concat(inspection.Categories.SelectMany(x => x.Questions)))} media", 0, 10)
            };
            if (inspection.Info.Any())
            {
                lines.Add(("Info", 0, 13));
                inspection.Info.OrderBy(x => x.SortOrder).ToList().ForEach(x => AddQuestion(lines, x, 12));
            }

            foreach (var category in inspection.Categories.OrderBy(x => x.SortOrder))
            {
                lines.Add((category.Name + (category.IsNotApplicable ? " (N/A)" : ""), 0, 13));
                category.Questions.OrderBy(x => x.SortOrder).ToList().ForEach(x => AddQuestion(lines, x, 12));
            }

            var builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            PdfPageBuilder page = null;
            var y = Bottom;
            foreach (var line in lines)
            {
                if (y - Line < Bottom)
                {
                    page = builder.AddPage(PageSize.A4);
                    y = Top;
                }

                page.AddText(line.Text, line.Size, new PdfPoint(40 + line.Indent, y), font);
                y -= Line;
            }

            return builder.Build();
        }

        private static void AddQuestion(List<(string, double, int)> lines, QuestionTreeDto question, double indent)
        {
            var answer = question.IsNotApplicable ? "N/A" : (question.Answer ?? "").Replace(AnswerSeparator.Constant, AnswerSeparator.PrettyValue);
            var media = question.Media.Count > 0 ? $" ({question.Media.Count} media)" : "";
            lines.Add(($"{question.Text}: {answer}{media}", indent, 10));
            question.DependentQuestions.Concat(question.AdditionalQuestions).ToList().ForEach(x => AddQuestion(lines, x, indent + 12));
        }

        /// <summary>
        /// The media items of the questions and of their dependent and additional questions.
        /// </summary>
        private static int MediaCount(IEnumerable<QuestionTreeDto> questions)
        {
            return questions.Sum(x => x.Media.Count + MediaCount(x.DependentQuestions.Concat(x.AdditionalQuestions)));
        }
    }
}
