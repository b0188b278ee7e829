/*
 * Checks the template through the factory and its exact output. Render builds a model, settings
 * and instance like the example host's, splices in the subtype flag and the element's attributes,
 * and captures RenderCode output in a StringWriter.
 */
using System.IO;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Template.Base;
using Artech.TemplateEngine;
using Xunit;

public class TemplateTests
{
	private const string Name = "ValuesAddAttributeBlobProcedureSource";

	[Fact]
	public void FactoryGivesTemplateByName()
	{
		// The second assertion requires null for any other name, which the example host checks
		// before rendering.
		Assert.IsType<ValuesAddAttributeBlobProcedureSource>(TemplatesClassesFactory.GetTemplateInstance(Name));
		Assert.Null(TemplatesClassesFactory.GetTemplateInstance("Other"));
	}

	[Fact]
	public void RenderCodeWritesProcedureSource()
	{
		// This is an exact match, so any change to tabs, \r\n line ends or the three closing
		// newlines fails it. The key lines have the shape NewTrnKeysAsVariables gives for tabs 1
		// and firstLineTabs 1. The Part type equals the stub's PartType.Procedure.
		Assert.Equal("<Part type=\"528d1c06-a9c2-420d-bd35-21dca83f12ff\">\r\n<Source><![CDATA[\r\nNew\r\n"
			+ "\tCompanyId = &CompanyId\r\n\tCustomerId = &CustomerId\r\n\tOAVWORIId = &OAVWORIId\r\n"
			+ "\tOAVWORIOAVAttributeId = &OAVAttributeId\r\n\tOAVWORIBlob = &OAVWORIBlob\r\n\tOAVWORICountryId = &CountryId\r\n"
			+ "EndNew]]>\r\n\t</Source>\r\n</Part>\r\n\r\n\r\n", Render("True", " HasDefinitionId=\"True\""));
	}

	[Fact]
	public void RenderCodeWithoutSubtypeOrDefinitionId()
	{
		// With the subtype flag False and no HasDefinitionId, the test expects the bare
		// OAVAttributeId line and no OAVWORIId name.
		string code = Render("False", "");
		Assert.Contains("\r\n\tOAVAttributeId = &OAVAttributeId\r\n", code);
		Assert.DoesNotContain("OAVWORIId", code);
	}

	private static string Render(string asSubtype, string elementAttributes)
	{
		KBModel model = new KBModel();
		model.Objects["Customer"] = new Transaction("CompanyId", "CustomerId");
		model.PatternSettings["PXOAV"] = "<PXOAV><Suffixes ValuesWORIAttributes=\"WORI\" ValuesWORIId=\"Id\" ValuesWORIBlob=\"Blob\" />"
			+ "<SystemAttributes OAVAttributeId=\"OAVAttributeId\" /><General /></PXOAV>";
		Template template = TemplatesClassesFactory.GetTemplateInstance(Name);
		((ITemplateInfoInterface) template).PropertiesObject["Instance"] = new PatternInstance(model, "<PXOAV AttributeReferenceAsSubtype=\"" + asSubtype
			+ "\"><Values AttributesPrefix=\"OAV\" ParentTransaction=\"Customer\"><AddAttributeBlob" + elementAttributes
			+ "><Attribute Name=\"CountryId\" /></AddAttributeBlob></Values></PXOAV>");
		((ITemplateInfoInterface) template).PropertiesObject["Element"] = new PatternInstanceElement { InternalPath = "/PXOAV/Values/AddAttributeBlob" };
		StringWriter writer = new StringWriter();
		((ITemplateInterface) template).RenderCode(writer);
		return writer.ToString();
	}
}
