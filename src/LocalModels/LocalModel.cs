/*
 * Loads a tab-separated table into beans the first time it is queried. Each data row gets a fresh
 * builder from the subclass, is built from the header names and its cells, then stored in order in
 * a list and by the subclass's key in a dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LocalModels
{
	// 配置表: Resources/LocalModels/<Bean>.txt, 以制表符分隔, 第一行是字段名; 第一次使用时读入一次
	public abstract class LocalModel<Bean, Key> where Bean : BeanBuilder
	{
		/// <summary>
		/// Static, so one copy is shared by every model with the same Bean and Key. It stays null
		/// until Load has run.
		/// </summary>
		private static List<Bean> m_list;
		private static Dictionary<Key, Bean> m_dic;

		protected abstract BeanBuilder GetBuilder();

		protected abstract Key GetBeanKey(Bean bean);

		public Bean GetElementById(Key id)
		{
			Load();
			Bean bean;
			// An unknown id leaves bean at its default, so the caller gets null.
			m_dic.TryGetValue(id, out bean);
			return bean;
		}

		public IList<Bean> GetAllElement()
		{
			Load();
			return m_list;
		}

		private void Load()
		{
			if (m_list != null)
			{
				return;
			}
			m_list = new List<Bean>();
			m_dic = new Dictionary<Key, Bean>();
			TextAsset asset = Resources.Load<TextAsset>("LocalModels/" + typeof(Bean).Name);
			// Splitting on both '\r' and '\n' with empty entries removed handles CRLF and drops
			// blank lines: "a\r\n\r\nb" gives ["a","b"].
			string[] lines = asset.text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			string[] names = lines[0].Split('\t');
			for (int i = 1; i < lines.Length; i++)
			{
				BeanBuilder builder = GetBuilder();
				builder.Build(names, lines[i].Split('\t'));
				Bean bean = (Bean)builder;
				// With a repeated key, the dictionary keeps the later row while the list keeps
				// both.
				m_dic[GetBeanKey(bean)] = bean;
				m_list.Add(bean);
			}
		}
	}
}
