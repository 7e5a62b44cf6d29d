/*
 * Page content element type that adds no members of its own.
 */
namespace CyviDor.Model
{
	public interface IPS : IPageContentElement
	{
	}
}
