// APClassIds.cs and APHelpConstants.cs import this namespace of the presentation layer, but use none of its
// types; declaring it lets their using directives resolve.
namespace JallaNor.Core.PresentationLayer
{
}
