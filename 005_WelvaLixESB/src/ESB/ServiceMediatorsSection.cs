using System.Configuration;
using System.IO;

namespace WelvaLix.ESB
{
    /// <summary>
    /// The "serviceMediators" section of a service's mediators file: the input and the output mediators,
    /// each listed for an action.
    /// </summary>
    public class ServiceMediatorsSection : ConfigurationSection
    {
        [ConfigurationProperty("input")]
        public MediatorElementCollection Input
        {
            get { return (MediatorElementCollection)base["input"]; }
        }

        [ConfigurationProperty("output")]
        public MediatorElementCollection Output
        {
            get { return (MediatorElementCollection)base["output"]; }
        }

        public static MediatorElementCollection GetInputMediators(string file, string action)
        {
            ServiceMediatorsSection section = Load(file);
            return section == null ? null : section.Input.ForAction(file, action);
        }

        public static MediatorElementCollection GetOutputMediators(string file, string action)
        {
            ServiceMediatorsSection section = Load(file);
            return section == null ? null : section.Output.ForAction(file, action);
        }

        static ServiceMediatorsSection Load(string file)
        {
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) return null;
            ExeConfigurationFileMap map = new ExeConfigurationFileMap() { ExeConfigFilename = file };
            return (ServiceMediatorsSection)ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).GetSection("serviceMediators");
        }
    }

    public class MediatorElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// The mediators file the elements were read from; their stylesheets lie beside it.
        /// </summary>
        internal string File { get; private set; }

        public MediatorElement this[int index]
        {
            get { return (MediatorElement)BaseGet(index); }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new MediatorElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            MediatorElement mediator = (MediatorElement)element;
            return mediator.Action + " " + mediator.Name;
        }

        /// <summary>
        /// The mediators listed for the action, null when it has none.
        /// </summary>
        internal MediatorElementCollection ForAction(string file, string action)
        {
            MediatorElementCollection ret = new MediatorElementCollection() { File = file };
            foreach (MediatorElement mediator in this)
            {
                if (mediator.Action == action) ret.BaseAdd(mediator);
            }
            return ret.Count == 0 ? null : ret;
        }
    }

    public class MediatorElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true)]
        public string Name
        {
            get { return (string)base["name"]; }
        }

        [ConfigurationProperty("action", IsRequired = true)]
        public string Action
        {
            get { return (string)base["action"]; }
        }

        /// <summary>
        /// Selects the node of the message body that the stylesheet is applied to.
        /// </summary>
        [ConfigurationProperty("xpath", DefaultValue = "/*")]
        public string Xpath
        {
            get { return (string)base["xpath"]; }
        }

        /// <summary>
        /// The stylesheet, a file beside the mediators file.
        /// </summary>
        [ConfigurationProperty("xslt", IsRequired = true)]
        public string Xslt
        {
            get { return (string)base["xslt"]; }
        }
    }
}
