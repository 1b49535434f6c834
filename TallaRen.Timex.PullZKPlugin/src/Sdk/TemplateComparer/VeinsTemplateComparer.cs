/*
 * Pairs vein templates queued for upload with templates already on a device, and supplies the
 * dictionaries and conditions that the base comparer works with. Upload templates are kept only
 * for known employees and turned into device templates that carry the employee pin. Device
 * templates are paired with the upload template that has the same index and pin.
 * CreateUploadDictionary must run before UpdateCondition, because it fills the per-employee lists
 * that the terminal index count reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDKService.SDKClasses;
using SdkVeinTemplate = TallaRen.Timex.SDKService.SDKClasses.VeinTemplate;

namespace TallaRen.Timex.PullZKPlugin.Sdk.TemplateComparer
{
	internal sealed class VeinsTemplateComparer : BaseTemplateComparer<SdkVeinTemplate>
	{
		private readonly Dictionary<string, Employee> employeesDict;
		private Dictionary<string, List<SdkVeinTemplate>> allTemplatesDict;

		public VeinsTemplateComparer(IEnumerable<Employee> employees, IEnumerable<SdkVeinTemplate> templatesForUpload, IEnumerable<Template> templatesOnDevice)
			: base(templatesForUpload, templatesOnDevice)
		{
			// ToDictionary throws if two employees share an Oid.
			employeesDict = employees.ToDictionary(item => item.Oid, item => item);
		}

		#region "Protected Methods"
		protected override Dictionary<Template, SdkVeinTemplate> CreateUploadDictionary()
		{
			// Templates whose EmployeeId has no matching employee are dropped here.
			var templatesCollection = TemplatesForUpload.Where(item => employeesDict.ContainsKey(item.EmployeeId))
				.GroupBy(item => item.EmployeeId)
				.Aggregate(new Dictionary<Template, SdkVeinTemplate>(),
				           (templates, grouping) =>
				           {
					           CreateTemplate(employeesDict[grouping.Key], grouping).ForEach(item => templates.Add(item.Key, item.Value));
					           return templates;
				           });

			// Per-employee lists of the kept upload templates, read by CalcVeinTerminalIndex.
			allTemplatesDict = templatesCollection.GroupBy(item => item.Value.EmployeeId)
				.ToDictionary(item => item.Key, val => val.Select(item => item.Value).ToList());

			return templatesCollection;
		}

		private static Dictionary<Template, SdkVeinTemplate> CreateTemplate(Employee employee, IEnumerable<SdkVeinTemplate> templates)
		{
			return templates.ToDictionary(template => (Template)new VeinTemplate
			{
				EmpPin = employee.Pin,
				FingerTemplate = template.Template,
				Hash = CommonStatic.ComputeStringHash(template.Template),
				Index = template.Index
			}, item => item);
		}

		protected override Dictionary<Template, SdkVeinTemplate> CreateDeviceDictionary()
		{
			// A device template with no matching upload template maps to null.
			return TemplatesOnDevice.ToDictionary(item => item, item => TemplatesForUpload.FirstOrDefault(templ => item.Index == templ.Index && employeesDict.ContainsKey(templ.EmployeeId) && item.EmpPin == employeesDict[templ.EmployeeId].Pin));
		}

		protected override Boolean UpdateCondition(Template template, SdkVeinTemplate sdkTemplate)
		{
			return ((VeinTemplate)template).TerminalIndex != CalcVeinTerminalIndex(sdkTemplate);
		}

		private Int32 CalcVeinTerminalIndex(SdkVeinTemplate template)
		{
			// Counts the employee's non-empty templates with a lower index; with indexes 0, 1
			// (empty) and 3, index 3 gives 1.
			return allTemplatesDict[template.EmployeeId].Count(item => item.Index < template.Index && !string.IsNullOrEmpty(item.Template));
		}

		protected override Boolean RemoveCondition(Template template)
		{
			// Device templates are never marked for removal.
			return false;
		}
		#endregion
	}
}
