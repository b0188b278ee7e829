// Stand-in for the GeneXus SDK (Artech.*): GeneXus is the host that loads these templates and
// can't be had here. Only the members that the templates and the example use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Helper;

namespace Artech.TemplateEngine
{
	public class Template
	{
		protected void Write(TextWriter writer, object value)
		{
			writer.Write(value);
		}
	}
}

namespace Artech.Template.Base
{
	public interface ITemplateInterface
	{
		void RenderCode(TextWriter writer);
	}

	public interface ITemplateInfoInterface
	{
		PropertyTable PropertiesObject { get; set; }
	}

	public interface IMainTemplateInterface
	{
		bool IsMainTemplate { get; }
	}
}

namespace Artech.Helper
{
	public class PropertySpec
	{
		public PropertySpec(string name, Type type, string category, string description)
		{
		}
	}

	public class PropertyTable
	{
		private Hashtable m_Values = new Hashtable();

		public List<PropertySpec> Properties { get; } = new List<PropertySpec>();

		public object this[string name]
		{
			get { return this.m_Values[name]; }
			set { this.m_Values[name] = value; }
		}
	}
}

namespace Artech.Architecture.Common.Helpers
{
}

namespace Artech.Architecture.Common.Objects
{
	public class KBModel
	{
		public Dictionary<string, KBObject> Objects { get; } = new Dictionary<string, KBObject>();

		public Dictionary<string, string> PatternSettings { get; } = new Dictionary<string, string>();
	}

	public class KBObject
	{
	}

	public class KBObjectPart
	{
	}
}

namespace Artech.Genexus.Common
{
	public static class PartType
	{
		public static readonly Guid Procedure = new Guid("528d1c06-a9c2-420d-bd35-21dca83f12ff");
	}
}

namespace Artech.Genexus.Common.Objects
{
	public class Transaction : KBObject
	{
		public Transaction(params string[] keyAttributes)
		{
			this.KeyAttributes = keyAttributes;
		}

		public string[] KeyAttributes { get; }
	}
}

namespace Artech.Packages.Patterns
{
	public class PatternInstance
	{
		public PatternInstance(KBModel model, string xml)
		{
			this.Model = model;
			this.PatternPart = new PatternInstancePart(xml);
		}

		public KBModel Model { get; }

		public PatternInstancePart PatternPart { get; }
	}

	public class PatternInstancePart
	{
		private string m_Xml;

		public PatternInstancePart(string xml)
		{
			this.m_Xml = xml;
		}

		public XmlDocument ToXmlDocument()
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(this.m_Xml);
			return document;
		}
	}
}

namespace Artech.Packages.Patterns.Objects
{
	public class PatternInstanceElement
	{
		public string InternalPath { get; set; }
	}
}
