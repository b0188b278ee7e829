/*
 * Runs one named template outside GeneXus and writes its rendered code to standard output,
 * returning 1 when the factory has no template by that name and 0 after rendering.
 */
#:project ../src/Main/Main.csproj
// Plays GeneXus's part: a model, a PXOAV instance and its element, then the template by name.
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Template.Base;
using Artech.TemplateEngine;

string name = args.Length > 0 ? args[0] : "ValuesAddAttributeBlobProcedureSource";
Template template = TemplatesClassesFactory.GetTemplateInstance(name);
if (template == null)
{
	Console.Error.WriteLine("No template named " + name);
	return 1;
}

KBModel model = new KBModel();
// The key order matters: GlobalOAV.NewTrnKeysAsVariables writes the keys in array order, CompanyId
// first.
model.Objects["Customer"] = new Transaction("CompanyId", "CustomerId");
// PXOAVSettings.Get reads this exact "PXOAV" key. The Suffixes and SystemAttributes attribute
// names are the ones GlobalOAVConfig looks up, and a missing attribute reads as an empty string.
model.PatternSettings["PXOAV"] = @"<PXOAV>
	<Suffixes ValuesWORIAttributes=""WORI"" ValuesWORIId=""Id"" ValuesWORIBlob=""Blob"" />
	<SystemAttributes OAVAttributeId=""OAVAttributeId"" />
	<General />
</PXOAV>";
// ParentTransaction must name a key added to model.Objects, or PXOAVInstance.Load throws
// KeyNotFoundException from the dictionary lookup.
PatternInstance instance = new PatternInstance(model, @"<PXOAV AttributeReferenceAsSubtype=""True"">
	<Values AttributesPrefix=""OAV"" ParentTransaction=""Customer"">
		<AddAttributeBlob HasDefinitionId=""True"">
			<Attribute Name=""CountryId"" />
		</AddAttributeBlob>
	</Values>
</PXOAV>");

((ITemplateInfoInterface) template).PropertiesObject["Instance"] = instance;
((ITemplateInfoInterface) template).PropertiesObject["Element"] = new PatternInstanceElement { InternalPath = "/PXOAV/Values/AddAttributeBlob" };
((ITemplateInterface) template).RenderCode(Console.Out);
return 0;
