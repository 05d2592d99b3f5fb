namespace LocalModels.Bean
{
	public class Language_ComparisonTable : BeanBuilder
	{
		public int id;
		public string text;
	}
}
