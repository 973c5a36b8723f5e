/// <summary>
/// Language codes that the text lookups compare against to pick which column of a row to return.
/// </summary>
class LangDef
{
	public const string LANG_EN = "en";
	public const string LANG_JP = "jp";
	public const string LANG_CN = "cn";
	public const string LANG_TN = "tn";//zh-tw
}
