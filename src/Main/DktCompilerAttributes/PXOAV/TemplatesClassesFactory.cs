/*
 * Maps a template name to a new template object; the one recognised name gives the blob-value
 * procedure template, and any other name gives null.
 */
using System;
using Artech.Helper;
using Artech.Template.Base;

namespace Artech.TemplateEngine
{
	[Serializable]
	public class TemplatesClassesFactory
	{
		private TemplatesClassesFactory()
		{
		}

		public static Template GetTemplateInstance(string templateName)
		{
			
			if (templateName == "ValuesAddAttributeBlobProcedureSource")
			{
				return new ValuesAddAttributeBlobProcedureSource();
			}
			
			return null;
		}
	}
}
