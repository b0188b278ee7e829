/*
 * Turns PXOAV XML into typed objects. PXOAVInstance.Load reads the instance's subtype flag and its
 * Values element, and resolves the parent transaction by name in the model. PXOAVSettings.Get
 * parses the model's PXOAV settings string. DktOAVParameters reads one element's HasDefinitionId
 * flag and its Attribute children.
 */
using System.Collections.Generic;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;

namespace PuntoExe.Patterns.PXOAV
{
	public class PXOAVInstance
	{
		public bool AttributeReferenceAsSubtype { get; private set; }

		public ValuesElement Values { get; private set; }

		public static PXOAVInstance Load(PatternInstance instance)
		{
			XmlElement root = instance.PatternPart.ToXmlDocument().DocumentElement;
			XmlElement values = root["Values"];
			PXOAVInstance result = new PXOAVInstance();
			// Only the exact text "True" sets the flag, so "true" or a missing attribute gives
			// false.
			result.AttributeReferenceAsSubtype = root.GetAttribute("AttributeReferenceAsSubtype") == "True";
			result.Values = new ValuesElement();
			result.Values.AttributesPrefix = values.GetAttribute("AttributesPrefix");
			// A name missing from the model throws KeyNotFoundException. An object that is not a
			// Transaction throws InvalidCastException.
			result.Values.ParentTransaction = (Transaction) instance.Model.Objects[values.GetAttribute("ParentTransaction")];
			return result;
		}
	}

	public class ValuesElement
	{
		public string AttributesPrefix { get; set; }

		public Transaction ParentTransaction { get; set; }
	}

	public class PXOAVSettings
	{
		private XmlDocument m_Document = new XmlDocument();

		public static PXOAVSettings Get(KBModel model)
		{
			PXOAVSettings settings = new PXOAVSettings();
			// Parses the settings anew on every call. A model without a "PXOAV" entry throws
			// KeyNotFoundException.
			settings.m_Document.LoadXml(model.PatternSettings["PXOAV"]);
			return settings;
		}

		public XmlDocument ToXmlDocument()
		{
			// Returns the held document itself, so a caller's edits persist in these settings.
			return this.m_Document;
		}
	}

	public class DktOAVParameters
	{
		public DktOAVParameters(PXOAVInstance instance, XmlNode element)
		{
			// The node must be an XmlElement, or the cast throws. Only the exact text "True"
			// counts.
			this.HasDefinitionId = ((XmlElement) element).GetAttribute("HasDefinitionId") == "True";
			// Only direct children named Attribute are read, in document order. A missing Name
			// attribute gives an empty name.
			foreach (XmlElement attribute in element.SelectNodes("Attribute"))
			{
				this.KeyAttributes.Add(new AttributeElement(attribute.GetAttribute("Name")));
			}
		}

		public bool HasDefinitionId { get; }

		public List<AttributeElement> KeyAttributes { get; } = new List<AttributeElement>();
	}

	public class AttributeElement
	{
		public AttributeElement(string name)
		{
			this.NameName = name;
		}

		public string NameName { get; }
	}
}
