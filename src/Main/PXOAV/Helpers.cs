/*
 * Builds PXOAV names from the pattern settings. GlobalOAVConfig.FromXml must run first: it fills
 * the static Config, which all templates then share, from the Suffixes and SystemAttributes
 * elements. GlobalOAV writes transaction keys as assignment lines.
 */
using System.Xml;
using Artech.Genexus.Common.Objects;

namespace PuntoExe.Patterns.PXOAV.Helpers
{
	public class GlobalOAVConfig
	{
		private XmlElement m_Suffixes;
		private XmlElement m_SystemAttributes;

		public static GlobalOAVConfig Config { get; private set; }

		public static void FromXml(PXOAVSettings settings)
		{
			XmlElement root = settings.ToXmlDocument().DocumentElement;
			// Each call replaces Config, so the last settings loaded win.
			Config = new GlobalOAVConfig();
			Config.m_Suffixes = root["Suffixes"];
			Config.m_SystemAttributes = root["SystemAttributes"];
		}

		/// <summary>
		/// With the example settings, Suffix("ValuesWORIAttributes", "OAV") gives "OAVWORI". An
		/// absent attribute adds nothing, because GetAttribute returns an empty string.
		/// </summary>
		public string Suffix(string name, string prefix)
		{
			return prefix + this.m_Suffixes.GetAttribute(name);
		}

		public string SystemAttribute(string name)
		{
			return this.m_SystemAttributes.GetAttribute(name);
		}

		/// <summary>
		/// SystemSubtypeAttribute("OAVAttributeId", "OAVWORI") gives "OAVWORIOAVAttributeId".
		/// </summary>
		public string SystemSubtypeAttribute(string name, string prefix)
		{
			return prefix + this.SystemAttribute(name);
		}
	}

	public static class GlobalOAV
	{
		/// <summary>
		/// For keys CompanyId and CustomerId with tabs 1 and firstLineTabs 1, this gives
		/// "\tCompanyId = &amp;CompanyId\r\n\tCustomerId = &amp;CustomerId" with no trailing
		/// newline. With no keys, only the first-line tabs come back.
		/// </summary>
		public static string NewTrnKeysAsVariables(Transaction transaction, int tabs, int firstLineTabs)
		{
			string result = new string('\t', firstLineTabs);
			for (int i = 0; i < transaction.KeyAttributes.Length; i++)
			{
				string key = transaction.KeyAttributes[i];
				result += (i > 0 ? "\r\n" + new string('\t', tabs) : "") + key + " = &" + key;
			}
			return result;
		}
	}
}

namespace PuntoExe.Patterns.PXTools.Helper
{
	public static class GlobalConfigGeneral
	{
		public static XmlElement General { get; private set; }

		public static void FromXml(XmlDocument settings)
		{
			General = settings.DocumentElement["General"];
		}
	}
}
