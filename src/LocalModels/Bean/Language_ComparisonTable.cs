/*
 * One text row: an id and its text in three languages.
 */
namespace LocalModels.Bean
{
	public class Language_ComparisonTable : BeanBuilder
	{
		public int id;
		public string Chinese;
		public string English;
		public string Japanese;
	}
}
