/*
 * Supplies localized strings from the lang_info table, whose rows carry an id, an alias and
 * en/jp/cn/tn text columns. One shared instance from Inst() looks text up by numeric id or by
 * alias. LoadData must run before the single-argument alias lookup, because it builds the
 * alias-to-id map that lookup reads; the two-argument alias lookups query the table directly.
 * Found text can have '#' placeholders filled by position, by the public field names of an object,
 * or by composite format, and '{name}' placeholders filled from keyValue. Most lookups read the
 * global SysDef.LANGUAGE, but the format methods without a lang argument read the Language field.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Globalization;
using Welvavex.Base.Util;
using Welvavex.Base.Db;

namespace Welvavex.Base.MLan
{
	/// <summary>
	/// 游戏多语言管理器（从错误码和策划配置表格中加载）
	/// </summary>
	public class MLangMgr
	{
		
		/// <summary>
		/// Created by Inst() on its first call; the constructor is private, so Inst() is the only
		/// way to get an instance.
		/// </summary>
		private static MLangMgr instance = null;
		private const string replaceStr = "#";
		
		/// <summary>
		/// Read only by the GetFormatText and GetFormatTextByAlias overloads that take no lang
		/// argument; all other lookups read SysDef.LANGUAGE.
		/// </summary>
		public string Language;
		private static Dictionary<string, int> hc;
		/// <summary>
		/// Maps a trimmed alias to its row id; LoadData fills it and GetTextByAlias(string) reads
		/// it.
		/// </summary>
		private Dictionary<string, int> langdataDic = new Dictionary<string, int>();
		
		private MLangMgr()
		{
			
		}
		
		/// <summary>
		/// Values for GetDynamicText's "{name}" placeholders; nothing in this class writes to it.
		/// </summary>
		public Dictionary<string, string> keyValue = new Dictionary<string, string>();
		
		/// <summary>
		/// 获取多语言管理器对象
		/// </summary>
		public static MLangMgr Inst()
		{
			if (instance == null) {
				instance = new MLangMgr();
			}
			return instance;
		}
		
		public void SetLanguage(string l)
		{
			Language = l;
		}
		
		public void Start()
		{
		}
		
		/// <summary>
		/// 加载多语言数据
		/// </summary>
		public void LoadData()
		{
			long time = System.DateTime.Now.Ticks;
			lang_info.LoadAllData();
			// The map is built only once; later calls just reload the table, until UnLoadData
			// empties the map.
			if (0 < langdataDic.Count) {
				return;
			}
			
			foreach (lang_info.lang_info_data data in lang_info.dataMap.Values) {
				// Rows whose alias is empty or the literal "NULL" are skipped; for a repeated
				// alias, the first row's id is kept.
				if (string.IsNullOrEmpty(data.alias) || data.alias == "NULL") {
					continue;
				}
				if (langdataDic.ContainsKey(data.alias)) {
					Logger.LogWarning("MutiLangMgr had Contains the key " + data.alias);
					continue;
				}
				langdataDic[data.alias.Trim()] = data.id;
			}
			
			// Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds, rounded down.
			Welvavex.Base.Util.Logger.LogMsg("------------->MulitLangMgr LoadData() use time : " + ((DateTime.Now.Ticks - time)/10000000).ToString() + " langdataDic " + langdataDic.Count);
		}
		
		/// <summary>
		/// 清空多语言数据
		/// </summary>
		public void UnLoadData()
		{
			lang_info.UnLoadAllData();
			langdataDic.Clear();
		}
		
		/// <summary>
		/// Splits str on spstr, which is read as a regular expression, and fills each gap with req
		/// in order, reusing the last entry once req runs out; e.g. "a#b#c#d" with {"1","2"} gives
		/// "a1b2c2d".
		/// </summary>
		public static string StringReplace(string str, string spstr, string[] req)
		{
			string[] result = Regex.Split(str,spstr);
			if (result.Length == 0) {
				return string.Empty;
			}
			str = string.Empty;
			for (int i = 0; i < result.Length - 1; i++) {
				str += result[i] + (i < req.Length ? req[i] : req[req.Length - 1]);
			}
			str += result[result.Length - 1];
			return str;
		}
		
		public string GetAlias(int id, string[] req)
		{
			return StringReplace(GetAlias(id), replaceStr, req);
		}
		
		public string GetAlias(int id)
		{
			lang_info.lang_info_data conf = lang_info.GetDataById(id);
			if (conf == null) {
				Logger.LogError("can not find the name for " + id);
				return string.Empty;
			}
			return conf.alias;
		}
		
		/// <summary>
		/// Uses the global SysDef.LANGUAGE, not the Language field.
		/// </summary>
		public string GetText(int id)
		{
			return GetText(id, Welvavex.SysDef.LANGUAGE);
		}
		
		public string GetFormatText(int id, params object[] args)
		{
			return GetFormatText(id, Language, args);
		}
		
		public string GetTextById(int id, params string[] req)
		{
			return StringReplace(GetText(id), replaceStr, req);
		}
		
		/// <summary>
		/// 根据lang_info表中的alias字段查找当前语言文本
		/// </summary>
		/// <param name="alias">对应不同语言版本的唯一字符串(通过这个字符串查找当前语言版本)</param>
		public string GetTextByAlias(string alias, string[] req)
		{
		    return StringReplace(GetTextByAlias(alias), replaceStr, req);
		}

	    public string GetTextByAlias(string alias)
	    {
	                // Before LoadData fills langdataDic, every alias misses here and yields an
	                // empty string.
	                if (!langdataDic.ContainsKey(alias)) {
			Logger.LogWarning("MultiLangMgr can not Containskey "+alias + "  dict "+ langdataDic.Count);
			return string.Empty;
		}
		return GetText(langdataDic[alias]);
	    }

		public string GetInterErrStr(Welvavex.Base.NetWork.InterErrStrId errCode)
		{
			// Only en, tn and cn have error strings; jp and any other code return an empty string.
			switch(Welvavex.SysDef.LANGUAGE)
			{
			case LangDef.LANG_EN:
				return SysMultLang.GetEnglish(errCode);
			case LangDef.LANG_TN:
				return SysMultLang.GetTraditionalChinese(errCode);
			case LangDef.LANG_CN:
				return SysMultLang.GetSmipleChinese(errCode);
			default:
				return string.Empty;
			}
		}
		
		public string GetFormatTextByAlias(string alias, params object[] args)
		{
			return GetFormatTextByAlias(alias, Language, args);
		}
		
		/// <summary>
		/// 根据id获取指定语言的文本
		/// </summary>
		public string GetText(int id, string lang)
		{
			lang_info.lang_info_data conf = lang_info.GetDataById(id);
			if (conf == null) {
				Logger.LogWarning("can not find the text for " + id);
				// A missing id returns four spaces, where GetAlias returns an empty string.
				return "    ";
			}
			return GetTextByLang(conf, lang);
		}
		
		public string GetFormatText(int id, string lang, params object[] args)
		{
			string str = GetText(id, lang);
			return string.Format(str, args);
		}
		
		
		/// <summary>
		/// 根据lang_info表中的alias字段查找对应语言文本
		/// </summary>
		/// <param name="alias">对应不同语言版本的唯一字符串(通过这个字符串查找中文版)</param>
		/// <param name="lang">想要获取的语言类型</param>
		public string GetTextByAlias(string alias, string lang)
		{
			// Queries the table directly, so this works without LoadData; when several rows share
			// the alias, the first one returned is used.
			List<lang_info.lang_info_data> lang_conf = lang_info.GetDataByQuery(new string[] {"alias"}, new string[] {"="}, new string[] {alias});
			if (lang_conf.Count > 0 && lang_conf[0] != null) {
				return GetTextByLang(lang_conf[0], lang);
			}
			return string.Empty;
		}
		
		public string GetFormatTextByAlias(string alias, string lang, params object[] args)
		{
			string str = GetTextByAlias(alias, lang);
			return string.Format(str, args);
		}
		
		//根据对象的成员变量来调用，格式：xxx: #count#
		public string GetTextById(int id, System.Object dataObj)
		{
			string text = GetText(id);
			if (dataObj == null) {
				Logger.Assert(false, " GetTextById dataObj is Null! ");
				return text;
			}
			return GetTextById(text, dataObj);
		}
		
		public string GetTextById(string text, System.Object dataObj)
		{
			// Only public fields are found, since GetFields() is called without binding flags.
			FieldInfo[] fields = dataObj.GetType().GetFields();
			if (fields == null || 0 >= fields.Length) {
				return text;
			}
			
			// Padding makes a leading or trailing '#' still produce an outer piece, so placeholder
			// names land at the odd indexes of the split; e.g. "xxx: #count#" becomes " xxx:
			// #count# ", which splits into " xxx: ", "count", " ", giving keyCount 1 and key
			// "count".
			string str1 = " " + text + " ";
			string[] strs = str1.Split(new char[]{'#'}, 1024);
			if (3 > strs.Length) {
				return text;
			}
			int keyCount = (int)(strs.Length * 0.5f);
			int keyIndex = 0;
			FieldInfo fieldInfo = null;
			string strKey = string.Empty;
			for (int i = 0; i < keyCount; i++) {
				keyIndex = i * 2 + 1;
				strKey = strs[keyIndex];
				// Names with no matching field are skipped, and their #name# stays in the text.
				fieldInfo = dataObj.GetType().GetField(strKey);
				if (fieldInfo == null) {
					continue;
				}
				string replace = fieldInfo.GetValue(dataObj).ToString();
				// Replaces every "#name#" with the field value's ToString().
				str1 = StringReplace(str1, replaceStr + strKey + replaceStr, new string[]{replace});
			}
			
			// Removes the padding, along with any whitespace the text itself had at its ends.
			return str1.Trim();
		}
		
		private string GetTextByLang(lang_info.lang_info_data info, string lang)
		{
			if (info == null) {
				Logger.LogWarning("conf is null");
				return string.Empty;
			}
			
			// Maps the language code to the matching column; unknown codes log a warning and
			// return an empty string.
			if (lang == LangDef.LANG_EN) {
				return info.en;
			}
			if (lang == LangDef.LANG_JP) {
				return info.jp;
			}
			if (lang == LangDef.LANG_CN) {
				return info.cn;
			}
			if (lang == LangDef.LANG_TN) {
				return info.tn;
			}
			Logger.LogWarning("unknown lang: " + lang);
			return string.Empty;
		}

		/// <summary>
		///  返回动态关键字对应的文本
		///  e.g: “天呀！{对方玩家角色名}你怎么这么强大”
		///  显示：“天呀！邪雪你怎么这么强大”
		/// </summary>
		/// <param name="id"> 表id lang_info_xxx.txt </param>
		public string GetDynamicText(int id)
		{
			string text = GetText(id,Welvavex.SysDef.LANGUAGE);//原始文本
			
			// Walks text elements rather than chars, so a brace only matches when it stands as its
			// own element.
			TextElementEnumerator ttls = StringInfo.GetTextElementEnumerator(text);
			string str = string.Empty;
			ttls.Reset();
			while (ttls.MoveNext()) {
				//特殊字符替换
				if (ttls.GetTextElement().Equals("{")) {
					string mId = string.Empty;
					// Gathers the name up to "}"; an unclosed "{" consumes the rest of the text.
					while (ttls.MoveNext() && !ttls.GetTextElement().Equals("}")) {
						mId += ttls.GetTextElement();
					}
					// Names missing from keyValue are dropped along with their braces; e.g. "Hi
					// {name}!" gives "Hi Ann!" when keyValue["name"] is "Ann", and "Hi !" when the
					// key is absent.
					if (keyValue.ContainsKey(mId)) {
						str += keyValue[mId];
					}
					continue;
				}
				
				str += ttls.GetTextElement();
			}
			return str;
		}
	}
}
