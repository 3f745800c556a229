/*
 * Names where a question sits: in a category, or as an additional, dependent, info or shared
 * additional question; Category is the default.
 */
namespace Spotter.Contracts
{
    public enum QuestionRoleContract
    {
        Category,
        Additional,
        Dependent,
        Info,
        SharedAdditional
    }
}
