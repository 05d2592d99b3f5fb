/*
 * Fills a row's public fields from the header's column names and the row's cell texts, converting
 * each cell text to its field's type.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace LocalModels
{
	// 表格的一行: 按表头的列名填入同名的公共字段
	public abstract class BeanBuilder
	{
		public void Build(string[] names, string[] values)
		{
			for (int i = 0; i < names.Length; i++)
			{
				FieldInfo field = GetType().GetField(names[i]);
				// The invariant culture reads "1.5" the same way under every device locale.
				field.SetValue(this, Convert.ChangeType(values[i], field.FieldType, CultureInfo.InvariantCulture));
			}
		}
	}
}
