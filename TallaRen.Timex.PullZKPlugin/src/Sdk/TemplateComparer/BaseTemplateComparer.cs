namespace TallaRen.Timex.PullZKPlugin.Sdk.TemplateComparer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Compares what should be on a terminal with what is there and marks each template Add, Update
    /// or Remove. Key equality follows Template.Equals: employee pin, index and duress flag.
    /// </summary>
    internal abstract class BaseTemplateComparer<T> where T : class
    {
        protected readonly IEnumerable<T> TemplatesForUpload;

        protected readonly IEnumerable<Template> TemplatesOnDevice;

        private Dictionary<Template, T> deviceDictionary;

        private Dictionary<Template, T> uploadDict;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseTemplateComparer{T}"/> class.
        /// </summary>
        /// <param name="templatesForUpload">Templates in form, that uploads to device</param>
        /// <param name="templatesOnDevice">Templates in common form</param>
        protected BaseTemplateComparer(IEnumerable<T> templatesForUpload, IEnumerable<Template> templatesOnDevice)
        {
            this.TemplatesForUpload = templatesForUpload;
            this.TemplatesOnDevice = templatesOnDevice;
        }

        /// <summary>
        /// Creates Dictionary with structure [upload Template, connected Template]
        /// </summary>
        /// <returns>Dictionary with upload templates as key and common templates as value</returns>
        protected abstract Dictionary<Template, T> CreateUploadDictionary();

        /// <summary>
        /// Creates Dictionary with structure [common Template, connected Template]
        /// </summary>
        /// <returns>Dictionary with device templates as key and upload templates as value</returns>
        protected abstract Dictionary<Template, T> CreateDeviceDictionary();

        /// <summary>
        /// Additional condition to update templates
        /// </summary>
        /// <param name="template">Template got from <see cref="TemplatesOnDevice"/></param>
        /// <param name="sdkTemplate">Template that connected to common template</param>
        /// <returns>True if should update template, else false</returns>
        protected abstract bool UpdateCondition(Template template, T sdkTemplate);

        /// <summary>
        /// Additional condition to remove templates
        /// </summary>
        /// <param name="template">Template got from <see cref="TemplatesOnDevice"/></param>
        /// <returns>True if needed to delete template, else false</returns>
        protected abstract bool RemoveCondition(Template template);

        /// <summary>
        /// Collects templates that template that are different to <see cref="TemplatesOnDevice"/>
        /// but can be connected with templates from <see cref="TemplatesOnDevice"/>
        /// </summary>
        /// <returns>The upload templates, marked to be removed and added again</returns>
        private IEnumerable<Template> GetTemplatesForUpdate()
        {
            // Inverting the map requires each upload value to occur only once, or ToDictionary
            // throws.
            var invertedUploadDictionary = this.uploadDict.ToDictionary(item => item.Value, item => item.Key);

            // Keeps device templates that still have a match in the upload set and either pass the
            // subclass update rule or carry a different hash.
            return this.deviceDictionary
                .Where(
                    item =>
                        invertedUploadDictionary.Values.Contains(item.Key) &&
                        (this.UpdateCondition(item.Key, item.Value) || 
                         !string.Equals(item.Key.Hash, invertedUploadDictionary[item.Value].Hash, StringComparison.CurrentCulture)))
                .Select(item => invertedUploadDictionary[item.Value])
                .SetActionType(EUploadActionType.RemoveAndAdd);
        }

        /// <summary>
        /// Collects templates that should be added to <see cref="TemplatesOnDevice"/>
        /// </summary>
        /// <returns>Collection of templates, marked as Add</returns>
        private IEnumerable<Template> GetTemplatesForAdd()
        {
            // A template is added when its key (pin, index, duress flag) is absent on the device.
            return this.uploadDict.Keys
                .Where(item => !this.deviceDictionary.ContainsKey(item))
                .SetActionType(EUploadActionType.Add);
        }

        /// <summary>
        /// Collects templates that should be removed from <see cref="TemplatesOnDevice"/>
        /// </summary>
        /// <returns>Collection of templates, marked as Remove</returns>
        private IEnumerable<Template> GetTemplatesForRemove()
        {
            // A device template is removed when it has no linked upload template or its linked one
            // is no longer being uploaded.
            return this.deviceDictionary.Keys
                .Where(item => this.deviceDictionary[item] == null || !this.uploadDict.ContainsValue(this.deviceDictionary[item]))
                .SetActionType(EUploadActionType.Remove);
        }

        /// <summary>
        /// Collects all templates with action type
        /// </summary>
        /// <param name="removeAllTemplates">Flag to remove all templates</param>
        /// <returns>Collection of templates with action types</returns>
        public IEnumerable<Template> GetTemplatesForUpload(bool removeAllTemplates)
        {
            if (removeAllTemplates)
            {
                // With removeAllTemplates set, every template on the device is marked Remove and
                // no dictionaries are built.
                return this.TemplatesOnDevice.SetActionType(EUploadActionType.Remove);
            }
            
            // Both dictionaries must be built before the result is enumerated, because the Get
            // methods read them lazily.
            this.uploadDict = this.CreateUploadDictionary();
            this.deviceDictionary = this.CreateDeviceDictionary();

            // The result is lazy; action types are written only as it is enumerated, and the same
            // template may occur twice if both removal rules match it.
            return this.GetTemplatesForRemove()
                .Concat(
                    this.TemplatesOnDevice
                     .Where(this.RemoveCondition)
                     .SetActionType(EUploadActionType.Remove))
               .Concat(this.GetTemplatesForUpdate())
                   .Concat(this.GetTemplatesForAdd());
        }
    }
}
