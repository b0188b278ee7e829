/*
 * Generates the XML text of a procedure part whose source is a single New block that inserts a row
 * of attribute values, including a blob, keyed by the parent transaction's keys. The caller fills
 * the property table with Instance and Element, then calls RenderCode. RenderCode loads the
 * pattern instance and the model settings, and loads the global configuration from those settings.
 * It then finds the element's XML node and derives the attribute names from a chain of configured
 * prefixes before writing the text. The descriptive properties are backed by static fields, so
 * setting one on any object changes it for every object.
 */
using System;
using System.IO;
using System.Xml;
using System.ComponentModel;
using Artech.Helper;
using Artech.Template.Base;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Helpers;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using PuntoExe.Patterns.PXTools.Helper;
using PuntoExe.Patterns.PXOAV;
using PuntoExe.Patterns.PXOAV.Helpers;

namespace Artech.TemplateEngine
{
	[Serializable]
	public class ValuesAddAttributeBlobProcedureSource : Template, ITemplateInterface, ITemplateInfoInterface, IMainTemplateInterface
	{
		private static string myDirectoryName = @"P:\Patterns\PuntoExe\5.0\for MelmeLia\DktCompiler\PXOAV\";
		public static string myLanguageString = "C#";
		public static string myDescription = "Selection Web Form";
		public static string myTargetLanguage = "GX";
		/// <summary>
		/// Each object starts with its own table holding the four entries that the typed properties
		/// below read and write by name.
		/// </summary>
		protected PropertyTable m_Properties = CreatePropertiesTable();

		public ValuesAddAttributeBlobProcedureSource()
		{
		}

		public virtual bool IsMainTemplate
		{
			get { return true; }
		}

		#region ITemplateInfoInterface Members
		public virtual string DirectoryName
		{
			get { return ValuesAddAttributeBlobProcedureSource.myDirectoryName; }
			set { ValuesAddAttributeBlobProcedureSource.myDirectoryName = value; }
		}

		public virtual string LanguageString
		{
			get { return ValuesAddAttributeBlobProcedureSource.myLanguageString; }
			set { ValuesAddAttributeBlobProcedureSource.myLanguageString = value; }
		}

		public virtual string Description
		{
			get { return ValuesAddAttributeBlobProcedureSource.myDescription; }
			set { ValuesAddAttributeBlobProcedureSource.myDescription = value; }
		}

		public virtual string TargetLanguage
		{
			get { return ValuesAddAttributeBlobProcedureSource.myTargetLanguage; }
			set { ValuesAddAttributeBlobProcedureSource.myTargetLanguage = value; }
		}

		public virtual PropertyTable PropertiesObject
		{
			get { return this.m_Properties; }
			set { this.m_Properties = value; }
		}
		#endregion

		[Description("")]
		public virtual KBObject Object
		{
			// The stored value is cast directly, so a value of another type makes the getter throw
			// InvalidCastException.
			get { return (KBObject) this.m_Properties["Object"]; }
			set { this.m_Properties["Object"] = value; }
		}

		[Description("")]
		public virtual KBObjectPart Part
		{
			get { return (KBObjectPart) this.m_Properties["Part"]; }
			set { this.m_Properties["Part"] = value; }
		}

		[Description("")]
		public virtual PatternInstance Instance
		{
			get { return (PatternInstance) this.m_Properties["Instance"]; }
			set { this.m_Properties["Instance"] = value; }
		}

		[Description("")]
		public virtual PatternInstanceElement Element
		{
			get { return (PatternInstanceElement) this.m_Properties["Element"]; }
			set { this.m_Properties["Element"] = value; }
		}

		/// <summary>
		/// Replaces the table with a new one, so any Object, Part, Instance or Element set earlier
		/// is dropped.
		/// </summary>
		public virtual void CreateEmptyPropertiesTable()
		{
			this.m_Properties = CreatePropertiesTable();
		}

		public virtual void RenderCode(TextWriter writer)
		{
			// Instance must already be set, because both loads read it and its model.
			PXOAVInstance pxoavPatternInstance = PXOAVInstance.Load(Instance);
			PXOAVSettings oavSettings = PXOAVSettings.Get(Instance.Model);
		
			// The global configuration must be loaded here, before the Suffix and SystemAttribute
			// lookups below read GlobalOAVConfig.Config.
			GlobalOAVConfig.FromXml(oavSettings);
			GlobalConfigGeneral.FromXml(oavSettings.ToXmlDocument());

			XmlDocument instanceXml = Instance.PatternPart.ToXmlDocument();
			// Element.InternalPath is used as an XPath into the instance XML, and if it matches
			// nothing, elementXml is null.
			XmlNode elementXml = instanceXml.SelectSingleNode(Element.InternalPath);
			DktOAVParameters oavParameters = new DktOAVParameters(pxoavPatternInstance, elementXml);

			string attributesPrefix = pxoavPatternInstance.Values.AttributesPrefix;
			// Names are chained: the values prefix yields the WORI prefix, and that prefix in turn
			// yields the id and blob attribute names, each through a configured suffix.
			string woriAttributesPrefix = GlobalOAVConfig.Config.Suffix("ValuesWORIAttributes", attributesPrefix);

			string pDefinitionId = GlobalOAVConfig.Config.Suffix("ValuesWORIId", woriAttributesPrefix);
			string pBlobAttribute = GlobalOAVConfig.Config.Suffix("ValuesWORIBlob", woriAttributesPrefix);
			Transaction parentTransaction = pxoavPatternInstance.Values.ParentTransaction;

			base.Write(writer, "<Part type=\"");
			base.Write(writer, PartType.Procedure);
			// The generated source sits inside a CDATA section, so its characters need no XML
			// escaping.
			base.Write(writer, "\">\r\n<Source><![CDATA[\r\nNew\r\n\t");
			base.Write(writer, GlobalOAV.NewTrnKeysAsVariables(parentTransaction, 1, 0));
			base.Write(writer, "\r\n");

			// The definition-id assignment is written only when the parameters report a definition
			// id.
			if (oavParameters.HasDefinitionId)
			{
				base.Write(writer, "\t" + pDefinitionId + " = &" + pDefinitionId + "\r\n");
			}

			string oavAttributeId = GlobalOAVConfig.Config.SystemAttribute("OAVAttributeId");
			// With subtype references, the assigned attribute is a subtype derived from the WORI
			// prefix, while the value still comes from the base attribute's variable.
			if (pxoavPatternInstance.AttributeReferenceAsSubtype)
			{
				string subtypeAttributeId = GlobalOAVConfig.Config.SystemSubtypeAttribute("OAVAttributeId", woriAttributesPrefix);
				base.Write(writer, "\t" + subtypeAttributeId + " = &" + oavAttributeId + "\r\n");
			}
			else
			{
				base.Write(writer, "\t" + oavAttributeId + " = &" + oavAttributeId + "\r\n");
			}

			base.Write(writer, "\t" + pBlobAttribute + " = &" + pBlobAttribute + "\r\n");

			// Each key gets the WORI prefix on its target; for example, prefix W and key
			// CustomerId write "W" + "CustomerId" = &CustomerId, giving WCustomerId = &CustomerId.
			foreach (AttributeElement keyAttribute in oavParameters.KeyAttributes)
			{
				string woriKeyAttribute = woriAttributesPrefix + keyAttribute.NameName;
				base.Write(writer, "\t" + woriKeyAttribute + " = &" + keyAttribute.NameName + "\r\n");
			}

			base.Write(writer, "EndNew]]>\r\n\t</Source>\r\n</Part>\r\n\r\n\r\n");
		}
		
		public virtual void DisposeDomain()
		{
		}

		/// <summary>
		/// Declares the four typed entries behind Object, Part, Instance and Element; the empty
		/// strings fill the spec's remaining text arguments.
		/// </summary>
		private static PropertyTable CreatePropertiesTable()
		{
			PropertyTable tbl = new PropertyTable();
			PropertySpec spec;
			spec = new PropertySpec("Object", typeof(KBObject), "", "");
			tbl.Properties.Add(spec);
			spec = new PropertySpec("Part", typeof(KBObjectPart), "", "");
			tbl.Properties.Add(spec);
			spec = new PropertySpec("Instance", typeof(PatternInstance), "", "");
			tbl.Properties.Add(spec);
			spec = new PropertySpec("Element", typeof(PatternInstanceElement), "", "");
			tbl.Properties.Add(spec);
			return tbl;
		}
	} 
} 
