/*
 * Runs a console tool that converts between an XML file and a translation CSV file, driven by
 * command-line parameters. It builds five usage lines, prints them all and returns if /? is
 * present, then reads /mode, /xml, /csv, /to-xml and /pure-xml. ToCSV exports the XML to the CSV;
 * ToXML applies the CSV to the XML, passing the /to-xml file as output. Each validation failure
 * throws an exception whose message is the matching usage line, and the single catch prints it
 * instead of letting it escape.
 */
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using TntSysUtils.Units;
using VeldeTec.Units;
using HmTranslatorUtils.Units;


namespace TelraDor.Units
{
	using System;
	
	public sealed class TelraDor
	{
		public static void Run()
		{
			Borland.Delphi.Units.System.IsConsole = true;
			try
			{
				string modeUsage = Borland.Vcl.Units.SysUtils.Format("Use parameter \"%s\" to specify the mode: \"%s\" or \"%s\".", new object[] {"/mode", "ToCSV", "ToXML"});
				string xmlUsage = Borland.Vcl.Units.SysUtils.Format("Use parameter \"%s\" to specify the input XML file.", new object[] {"/xml"});
				string csvUsage = Borland.Vcl.Units.SysUtils.Format("Use parameter \"%s\" to specify the input/output Translation CSV file.", new object[] {"/csv"});
				string toXmlUsage = Borland.Vcl.Units.SysUtils.Format("Use parameter \"%s\" to specify the output XML file.", new object[] {"/to-xml"});
				string pureXmlUsage = Borland.Vcl.Units.SysUtils.Format("Use parameter \"%s\" to specify the native XML files.", new object[] {"/pure-xml"});
				if(VeldeTec.Units.VeldeTec.GetParamValue("/?"))
				{
					TntSysUtils.Units.TntSysUtils.TntWriteLn(modeUsage);
					TntSysUtils.Units.TntSysUtils.TntWriteLn(xmlUsage);
					TntSysUtils.Units.TntSysUtils.TntWriteLn(csvUsage);
					TntSysUtils.Units.TntSysUtils.TntWriteLn(toXmlUsage);
					TntSysUtils.Units.TntSysUtils.TntWriteLn(pureXmlUsage);
					Borland.Delphi.Units.System.CurrentException = null;
					return;
				}
				string mode;
				VeldeTec.Units.VeldeTec.GetParamValue("/mode", out mode);
				string xmlFile;
				VeldeTec.Units.VeldeTec.GetParamValue("/xml", out xmlFile);
				string csvFile;
				VeldeTec.Units.VeldeTec.GetParamValue("/csv", out csvFile);
				string toXmlFile;
				VeldeTec.Units.VeldeTec.GetParamValue("/to-xml", out toXmlFile);
				string pureXml;
				VeldeTec.Units.VeldeTec.GetParamValue("/pure-xml", out pureXml);
				// Any mode other than ToCSV or ToXML, as CompareStrings judges it, fails here with
				// the mode usage line.
				if(Borland.Delphi.Units.System.CompareStrings(mode, "ToCSV") != 0 && Borland.Delphi.Units.System.CompareStrings(mode, "ToXML") != 0)
				{
					throw new Exception(modeUsage);
				}
				if(Borland.Delphi.Units.System.CompareStrings(xmlFile, "") == 0)
				{
					throw new Exception(xmlUsage);
				}
				if(Borland.Delphi.Units.System.CompareStrings(csvFile, "") == 0)
				{
					throw new Exception(csvUsage);
				}
				// /to-xml is required only in ToXML mode; ToCSV never reads it.
				if(Borland.Delphi.Units.System.CompareStrings(mode, "ToXML") == 0 && Borland.Delphi.Units.System.CompareStrings(toXmlFile, "") == 0)
				{
					throw new Exception(toXmlUsage);
				}
				if(Borland.Delphi.Units.System.CompareStrings(mode, "ToCSV") == 0)
				{
					// TntSameText compares without regard to case, so a /pure-xml of True or TRUE
					// passes true and any other value passes false.
					HmTranslatorUtils.Units.HmTranslatorUtils.ExportHmXmlToTranCSV(xmlFile, csvFile, TntSysUtils.Units.TntSysUtils.TntSameText(pureXml, "true"));
				}
				else
				{
					HmTranslatorUtils.Units.HmTranslatorUtils.ApplyTransCSVToXml(xmlFile, csvFile, toXmlFile, TntSysUtils.Units.TntSysUtils.TntSameText(pureXml, "true"));
				}
			}
			catch(Exception e)
			{
				Borland.Delphi.Units.System.CurrentException = e;
				// For a missing /csv this prints "Exception: " followed by the /csv usage line,
				// because the thrown type is System.Exception.
				TntSysUtils.Units.TntSysUtils.TntWriteLn(Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetMetaClassOf(e)) + ": " + e.Message);
				Borland.Delphi.Units.System.CurrentException = null;
			}
		}
	}
}
