/*
 * Data for one row of a price breakdown: title, optional description, and formatted price.
 */
namespace Monetization.ViewModels
{
	public class PriceDetail
	{
		public string Title { get; set; }

		public string Description { get; set; }

		public string Price { get; set; }

		/// <summary>
		/// True only when Description has text, so a null or empty description is hidden.
		/// </summary>
		public bool IsDescriptionVisibility
		{
			get { return !string.IsNullOrEmpty(Description); }
		}
	}
}
