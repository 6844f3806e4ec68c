using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using ILOG.Views.Internal.Collections;

namespace ILOG.Views.Gantt.Data
{
	/// <summary>
	/// Use GanttModelXmlSerializer to serialize/de-serialize a <see cref="IGanttModel"/>.
	/// </summary>
	///
	/// <remarks>
	/// <para>
	/// Example of using the GanttModelXmlSerializer to persist an IGanttModel :
	/// </para>
	/// 
	/// <code>
	/// IGanttModel model = ... // create the GanttModel here.
	/// GanttModelXmlSerializer serializer = new GanttModelXmlSerializer();
	/// FileStream fileIn = new FileStream("MyModel.sdxl", FileMode.Open);
	/// serializer.Deserialize(fileIn, model);
	/// fileIn.Close();
	/// 
	/// // Serialize
	/// FileStream fileOut = new FileStream("MyModel.sdxl", FileMode.Create);
	/// serializer.Serialize(fileOut, model);
	/// fileOut.Close();
	/// </code>
	/// </remarks>
	///
	/// <seealso cref="IGanttModel"/>
	///
	/// <since>3.0</since>
	///
    [ProvideProperty("FileName", typeof(IGanttModel))]
    public class GanttModelXmlSerializer : MarshalByValueComponent, IExtenderProvider, ISupportInitialize
    {
        private const string DefaultVersion = "5.5";
        private const string DefaultDescription = "ILOG Views Scheduling Data Exchange Language";
        private const string DefaultTitle = "Scheduling Data";
        private const string DefaultDateFormat = "d-M-yyyy H:m:s";

        #region Events
		/// <summary>
		/// Invoked by serializer once an XML element has been serialized.
		/// </summary>
        [Description("Occurs during serialization for each XML element serialized.")]
        public event XmlElementSerializedEventHandler XmlElementSerialized;

		/// <summary>
		/// Invoked by deserializer once an XML element has been deserialized.
		/// </summary>
		/// <remarks>
		/// Can be used either to intervene before or after the
		/// de-serialization of an XML element.
		/// </remarks>
        [Description("Occurs during deserialization for each XML element deserialized.")]
        public event XmlElementSerializedEventHandler XmlElementDeserialized;
        #endregion

        private static HashSet _ModelBaseAttributes = new HashSet();
        private static HashSet _ResourceBaseAttributes = new HashSet();
        private static HashSet _ActivityBaseAttributes = new HashSet();
        private static HashSet _ConstraintBaseAttributes = new HashSet();
        private static HashSet _ReservationBaseAttributes = new HashSet();
        
        private static void InitBaseProperties(HashSet hashSet, Type type)
        {
            hashSet.Clear();
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(type))
                hashSet.Add(pd.Name);
        }

        static GanttModelXmlSerializer()
        {
            InitBaseProperties(_ModelBaseAttributes, typeof(IGanttModel));
            InitBaseProperties(_ResourceBaseAttributes, typeof(IResource));
            
            InitBaseProperties(_ActivityBaseAttributes, typeof(IActivity));
            _ActivityBaseAttributes.Remove("Milestone");
            _ActivityBaseAttributes.Remove("WorkComplete");

            InitBaseProperties(_ConstraintBaseAttributes, typeof(IConstraint));

            InitBaseProperties(_ReservationBaseAttributes, typeof(IReservation));
            _ReservationBaseAttributes.Remove("Units");
        }

        private bool _initializing = false;
        private string _title = DefaultTitle;
        private string _description = DefaultDescription;
        private string _version = DefaultVersion;
        private string _dateFormat = DefaultDateFormat;
        private bool _autoMilestone = false;

        public GanttModelXmlSerializer()
        {
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        ///
        /// <remarks>The effect of calling this method when some instances of <see cref="IGanttModel"/> still reference
        /// this object through extended properties is only defined under the following conditions :
        /// <list type="bullet">
        ///  <item><description>you are disposing the object at design time</description></item>
        ///  <item><description>you are disposing the object at runtime and all the <see cref="IGanttModel"/> instances referencing this
        ///  serializer object through their extended properties are disposing themselves simultaneously.</description></item>
        /// </list>
        /// Otherwise <see cref="IGanttModel"/> instances still referencing this object as a serialization filename could fail to
        /// properly dispose themselves.
        /// </remarks>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
				if (this.DesignMode)
					foreach (IGanttModel model in _fileNames.Keys)
					{
						model.BeginUpdate();
						try
						{
							model.Activities.Clear();
							model.Resources.Clear();
						}
						finally
						{
							model.EndUpdate();
						}
					}
                _fileNames.Clear();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The title of this serializer
        /// </summary>
        [DefaultValue(DefaultTitle),
         Category("Data"),
         Description("The title of the XML document.")]
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
            }
        }

        /// <summary>
        /// The description of this serializer
        /// </summary>
        [DefaultValue(DefaultDescription),
         Category("Data"),
         Description("The description of the XML document.")]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        /// <summary>
        /// Get/Sets the version of this XML document.
        /// </summary>
        /// <value>the version of this XML document. By default, this value is 5.5</value>
        [DefaultValue(DefaultVersion),
         Category("Data"),
         Description("The version of the XML document.")]
        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }
        
        /// <summary>
        /// Get/Sets the date format that will be used when serializing this model.
        /// </summary>
        [DefaultValue(DefaultDateFormat),
         Category("Data"),
         Description("The date format that will be used when serializing.")]
        public string DateFormat
        {
            get
            {
                return _dateFormat;
            }
            set
            {
                _dateFormat = value;
            }
        }

        /// <summary>
        /// Get/Sets whether zero duration activities should be considered as milestones during serialization and deserialization.
        /// </summary>
        [DefaultValue(false),
         Category("Data"),
         Description("Indicates whether activities with a zero duration should be interpreted as milestones.")]
        public bool AutoMilestone
        {
            get { return _autoMilestone; }
            set { _autoMilestone = value; }
        }

        /// <summary>
        /// Initializes the specified document.
        /// </summary>
        /// <param name="document">The document to initialize.</param>
        protected virtual void InitializeDocument(XmlDocument document)
        {
            XmlElement root = document.CreateElement("schedule");
            document.AppendChild(root);
            root.SetAttribute("version", _version);

            XmlElement title = document.CreateElement("title");
            title.InnerText = _title;
            root.AppendChild(title);

            XmlElement desc = document.CreateElement("desc");
            desc.InnerText = _description;
            root.AppendChild(desc);

            InitializeSchemaValidation(document);
        }

        /// <summary>
        /// Initializes the schema validation attributes of the specified document.
        /// </summary>
        /// <param name="document">The document.</param>
        protected virtual void InitializeSchemaValidation(XmlDocument document)
        {
            XmlElement root = document.DocumentElement;

            XmlAttribute schemaLocation = document.CreateAttribute("xmlns:xsi");
            schemaLocation.InnerText = "http://www.w3.org/2001/XMLSchema-instance";
            root.Attributes.Append(schemaLocation);

            XmlAttribute schemaNamespace = document.CreateAttribute("xsi:noNamespaceSchemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
            schemaNamespace.InnerText = "sdxl.xsd";
            root.Attributes.Append(schemaNamespace);
        }

        /// <summary>
        /// Serializes the specified model to the specified stream.
        /// </summary>
        /// <param name="stream">The stream where the model will be saved.</param>
        /// <param name="model">A model to serialize.</param>
        public void Serialize(System.IO.Stream stream, IGanttModel model)
        {
			Serialize(CreateXmlWriter(stream), model);
        }

        /// <summary>
        /// Serializes the specified model to the specified text writer.
        /// </summary>
        /// <param name="writer">The writer where the model will be saved.</param>
        /// <param name="model">The model to serialize.</param>
        public void Serialize(System.IO.TextWriter writer, IGanttModel model)
        {
            Serialize(CreateXmlWriter(writer), model);
        }

        /// <summary>
        /// Serializes the specified model to the specified XML writer.
        /// </summary>
        /// <param name="writer">The writer where the model will be saved.</param>
        /// <param name="model">The model to serialize.</param>
        public virtual void Serialize(XmlWriter writer, IGanttModel model)
        {
            if (model == null)
                throw new ArgumentNullException("model", "When serializing, the model cannot be null");

            XmlDocument doc = CreateXmlDocument();
            InitializeDocument(doc);

            Context ctx = CreateContext(model);

            BeforeSerializing(doc, ctx);

            SerializeModelProperties(doc.DocumentElement, ctx);
            SerializeResourcesElement(doc.DocumentElement, model.Resources, ctx);
            SerializeActivitiesElement(doc.DocumentElement, model.Activities, ctx);
            SerializeConstraintsElement(doc.DocumentElement, model.Constraints, ctx);
            SerializeReservationsElement(doc.DocumentElement, model.Reservations, ctx);

            AfterSerializing(doc, ctx);

            doc.Save(writer);
        }

        /// <summary>
        /// Serializes the specified resources to the specified stream.
        /// </summary>
        /// <param name="stream">The stream where the resources will be saved.</param>
        /// <param name="resources">The resources to serialize.</param>
        /// <exception cref="System.ArgumentNullException">If resources is null.</exception>
        public void SerializeResources(Stream stream, IResource[] resources)
        {
			SerializeResources(CreateXmlWriter(stream), resources);
        }

        /// <summary>
        /// Serializes the specified resources to the specified text writer.
        /// </summary>
        /// <param name="writer">The writer where the resources will be saved.</param>
        /// <param name="resources">The resources to serialize.</param>
        /// <exception cref="System.ArgumentNullException">If resources is null.</exception>
        public void SerializeResources(TextWriter writer, IResource[] resources)
        {
			SerializeResources(CreateXmlWriter(writer), resources);
        }

        /// <summary>
        /// Serializes the specified resources to the specified XML writer.
        /// </summary>
        /// <param name="writer">The writer where the resources will be saved.</param>
        /// <param name="resources">The resources to serialize.</param>
        /// <exception cref="System.ArgumentNullException">If resources is null.</exception>
        public void SerializeResources(XmlWriter writer, IResource[] resources)
        {
			if (resources.Length == 0)
				return;

            XmlDocument doc = CreateXmlDocument();
            InitializeDocument(doc);
			
			Context ctx = CreateContext(resources[0].GanttModel);

            BeforeSerializing(doc, ctx);

            SerializeResourcesElement(doc.DocumentElement, resources, ctx);

            AfterSerializing(doc, ctx);

            doc.Save(writer);
        }

        /// <summary>
        /// Serializes the specified activities to the specified stream.
        /// </summary>
        /// <param name="stream">The stream where the activities will be saved.</param>
        /// <param name="activities">The activities to serialize.</param>
        /// <exception cref="System.ArgumentNullException">If activities is null.</exception>
        public void SerializeActivities(Stream stream, IActivity[] activities)
        {
			SerializeActivities(CreateXmlWriter(stream), activities);
        }

        /// <summary>
        /// Serializes the specified activities to the specified text writer.
        /// </summary>
        /// <param name="writer">The writer where the activities will be saved.</param>
        /// <param name="activities">The activities to serialize.</param>
        /// <exception cref="System.ArgumentNullException">If activities is null.</exception>
        public void SerializeActivities(TextWriter writer, IActivity[] activities)
        {
			SerializeActivities(CreateXmlWriter(writer), activities);
        }

        /// <summary>
        /// Serializes the specified activities to the specified XML writer.
        /// </summary>
        /// <param name="writer">The writer where the activities will be saved.</param>
        /// <param name="activities">The activities to serialize.</param>
        /// <exception cref="System.ArgumentNullException">If activities is null.</exception>
        public void SerializeActivities(XmlWriter writer, IActivity[] activities)
        {
			if (activities.Length == 0)
				return;

			XmlDocument doc = CreateXmlDocument();
			InitializeDocument(doc);

			Context ctx = CreateContext(activities[0].GanttModel);

			BeforeSerializing(doc, ctx);

			SerializeActivitiesElement(doc.DocumentElement, activities, ctx);

			IConstraint[] constraints = GanttModelUtil.GetConstraints(activities);
			if (constraints.Length > 0)
				SerializeConstraintsElement(doc.DocumentElement, constraints, ctx);

			AfterSerializing(doc, ctx);

			doc.Save(writer);
		}

        /// <summary>
        /// Serializes the specified constraints to the specified stream.
        /// </summary>
        /// <param name="stream">The stream where the constraints will be saved.</param>
        /// <param name="constraints">The constraints to serialize.</param>
        /// <exception cref="System.ArgumentNullException">If constraints is null.</exception>
        public void SerializeConstraints(Stream stream, IConstraint[] constraints)
        {
			SerializeConstraints(CreateXmlWriter(stream), constraints);
        }

        /// <summary>
        /// Serializes the specified constraints to the specified text writer.
        /// </summary>
        /// <param name="writer">The writer where the constraints will be saved.</param>
        /// <param name="constraints">The constraints to serialize.</param>
        /// <exception cref="System.ArgumentNullException">If constraints is null.</exception>
        public void SerializeConstraints(TextWriter writer, IConstraint[] constraints)
        {
			SerializeConstraints(CreateXmlWriter(writer), constraints);
        }

        /// <summary>
        /// Serializes the specified constraints to the specified XML writer.
        /// </summary>
        /// <param name="writer">The writer where the constraints will be saved.</param>
        /// <param name="constraints">The constraints to serialize.</param>
        /// <exception cref="System.ArgumentNullException">If constraints is null.</exception>
        public void SerializeConstraints(XmlWriter writer, IConstraint[] constraints)
        {
			if (constraints.Length == 0)
				return;

            XmlDocument doc = CreateXmlDocument();
            InitializeDocument(doc);

			Context ctx = CreateContext(constraints[0].GanttModel);

            BeforeSerializing(doc, ctx);

            SerializeConstraintsElement(doc.DocumentElement, constraints, ctx);

            AfterSerializing(doc, ctx);
            
            doc.Save(writer);
        }

        /// <summary>
        /// Serializes the specified reservations to the specified stream.
        /// </summary>
        /// <param name="stream">The stream where the reservations will be saved.</param>
        /// <param name="reservations">The reservations to serialize.</param>
        /// <exception cref="System.ArgumentNullException">If reservations is null.</exception>
        public void SerializeReservations(Stream stream, IReservation[] reservations)
        {
			SerializeReservations(CreateXmlWriter(stream), reservations);
        }

        /// <summary>
        /// Serializes the specified reservations to the specified text writer.
        /// </summary>
        /// <param name="writer">The writer where the reservations will be saved.</param>
        /// <param name="reservations">The reservations to serialize.</param>
        /// <exception cref="System.ArgumentNullException">If reservations is null.</exception>
       public void SerializeReservations(TextWriter writer, IReservation[] reservations)
        {
			SerializeReservations(CreateXmlWriter(writer), reservations);
        }

        /// <summary>
        /// Serializes the specified reservations to the specified XML writer.
        /// </summary>
        /// <param name="writer">The writer where the reservations will be saved.</param>
        /// <param name="reservations">The reservations to serialize.</param>
        /// <exception cref="System.ArgumentNullException">If reservations is null.</exception>
		public void SerializeReservations(XmlWriter writer, IReservation[] reservations)
        {
			if (reservations.Length == 0)
				return;

            XmlDocument doc = CreateXmlDocument();
            InitializeDocument(doc);

			Context ctx = CreateContext(reservations[0].GanttModel);

            BeforeSerializing(doc, ctx);

            SerializeReservationsElement(doc.DocumentElement, reservations, ctx);

            AfterSerializing(doc, ctx);
            
            doc.Save(writer);
        }

        /// <summary>
        /// Deserializes a new model from the specified stream.
        /// </summary>
        /// <param name="model">The model to enrich.</param>
        /// <param name="stream">The stream from where the model will be retrieved.</param>
        /// <exception cref="System.ArgumentNullException">If model or stream is null.</exception>
        public void Deserialize(Stream stream, IGanttModel model)
        {
            Deserialize(new XmlTextReader(stream), model);
        }

        /// <summary>
        /// Deserializes a new model from the specified text reader.
        /// </summary>
        /// <param name="model">The model to enrich.</param>
        /// <param name="reader">The reader from where the model will be retrieved.</param>
        /// <exception cref="System.ArgumentNullException">If model or reader is null.</exception>
        public void Deserialize(TextReader reader, IGanttModel model)
        {
            Deserialize(new XmlTextReader(reader), model);
        }

        /// <summary>
        /// Deserializes a new model from the specified XML reader.
        /// </summary>
        /// <param name="model">The model to enrich.</param>
        /// <param name="reader">The reader from where the model will be retrieved.</param>
        /// <exception cref="System.ArgumentNullException">If model or reader is null.</exception>
        public virtual void Deserialize(XmlReader reader, IGanttModel model)
        {
            if (model == null)
                throw new ArgumentNullException("model", "When deserializing, the model cannot be null");

            XmlDocument doc = CreateXmlDocument();
            LoadDocument(doc, reader);

            Context ctx = CreateContext(model);

            BeforeDeserializing(doc, ctx);

            DeserializeModelProperties(doc.DocumentElement, ctx);
            IResource[] resources = DeserializeResources(doc.DocumentElement, ctx);
            IActivity[] activities = DeserializeActivities(doc.DocumentElement, ctx);
            IConstraint[] constraints = DeserializeConstraints(doc.DocumentElement, ctx);
            IReservation[] reservations = DeserializeReservations(doc.DocumentElement, ctx);

            model.Resources.AddRange(resources);
            model.Activities.AddRange(activities);
            model.Constraints.AddRange(constraints);
            model.Reservations.AddRange(reservations);

            AfterDeserializing(doc, ctx);
        }

        /// <summary>
        /// Deserializes a new model from the specified stream.
        /// </summary>
        /// <param name="model">The model to enrich.</param>
        /// <param name="stream">The stream from where the model will be retrieved.</param>
        /// <returns>The resources to which was added to the model.</returns>
        /// <exception cref="System.ArgumentNullException">If model or stream is null.</exception>
        public IResource[] DeserializeResources(Stream stream, IGanttModel model)
        {
            return DeserializeResources(new XmlTextReader(stream), model);
        }

        /// <summary>
        /// Deserializes a new model from the specified text reader.
        /// </summary>
        /// <param name="model">The model to enrich.</param>
        /// <param name="reader">The reader from where the model will be retrieved.</param>
        /// <returns>The resources to which was added to the model.</returns>
        /// <exception cref="System.ArgumentNullException">If model or reader is null.</exception>
        public IResource[] DeserializeResources(TextReader reader, IGanttModel model)
        {
            return DeserializeResources(new XmlTextReader(reader), model);
        }

        /// <summary>
        /// Deserializes a new model from the specified XML reader.
        /// </summary>
        /// <param name="model">The model to enrich.</param>
        /// <param name="reader">The reader from where the model will be retrieved.</param>
        /// <returns>The resources to which was added to the model.</returns>
        /// <exception cref="System.ArgumentNullException">If model or reader is null.</exception>
        public IResource[] DeserializeResources(XmlReader reader, IGanttModel model)
        {
            XmlDocument doc = CreateXmlDocument();
            LoadDocument(doc, reader);

            Context ctx = CreateContext(model);

            BeforeDeserializing(doc, ctx);

            IResource[] resources = DeserializeResources(doc.DocumentElement, ctx);

            AfterDeserializing(doc, ctx);

            return resources;
        }

        /// <summary>
        /// Deserializes new activities from the specified stream.
        /// </summary>
        /// <param name="model">The model to enrich.</param>
        /// <param name="stream">The stream from where the model will be retrieved.</param>
        /// <param name="constraints">An out parameter where the deserializer will put the constraints that were deserialized.</param>
        /// <returns>The activities to which were added to the model.</returns>
        /// <exception cref="System.ArgumentNullException">If model or stream is null.</exception>
        public IActivity[] DeserializeActivities(Stream stream, IGanttModel model, out IConstraint[] constraints)
        {
            return DeserializeActivities(new XmlTextReader(stream), model, out constraints);
        }

        /// <summary>
        /// Deserializes new activities from the specified text reader.
        /// </summary>
        /// <param name="model">The model to enrich.</param>
        /// <param name="reader">The reader from where the model will be retrieved.</param>
        /// <param name="constraints">An out parameter where the deserializer will put the constraints that were deserialized.</param>
        /// <returns>The activities to which were added to the model.</returns>
        /// <exception cref="System.ArgumentNullException">If model or reader is null.</exception>
        public IActivity[] DeserializeActivities(TextReader reader, IGanttModel model, out IConstraint[] constraints)
        {
            return DeserializeActivities(new XmlTextReader(reader), model, out constraints);
        }

        /// <summary>
        /// Deserializes new activities from the specified XML reader.
        /// </summary>
        /// <param name="model">The model to enrich.</param>
        /// <param name="reader">The reader from where the model will be retrieved.</param>
        /// <param name="constraints">An out parameter where the deserializer will put the constraints that were deserialized.</param>
        /// <returns>The activities to which were added to the model.</returns>
        /// <exception cref="System.ArgumentNullException">If model or reader is null.</exception>
        public IActivity[] DeserializeActivities(XmlReader reader, IGanttModel model, out IConstraint[] constraints)
        {
            XmlDocument doc = CreateXmlDocument();
            LoadDocument(doc, reader);

            Context ctx = CreateContext(model);

            BeforeDeserializing(doc, ctx);

            IActivity[] activities = DeserializeActivities(doc.DocumentElement, ctx);
            constraints = DeserializeConstraints(doc.DocumentElement, ctx);

            AfterDeserializing(doc, ctx);

            return activities;
        }

        /// <summary>
        /// Deserializes new constraints from the specified stream.
        /// </summary>
        /// <param name="model">The model to enrich.</param>
        /// <param name="stream">The stream from where the model will be retrieved.</param>
        /// <returns>The constraints to which were added to the model.</returns>
        /// <exception cref="System.ArgumentNullException">If model or stream is null.</exception>
        public IConstraint[] DeserializeConstraints(Stream stream, IGanttModel model)
        {
            return DeserializeConstraints(new XmlTextReader(stream), model);
        }

        /// <summary>
        /// Deserializes new constraints from the specified text reader.
        /// </summary>
        /// <param name="model">The model to enrich.</param>
        /// <param name="reader">The reader from where the model will be retrieved.</param>
        /// <returns>The constraints to which were added to the model.</returns>
        /// <exception cref="System.ArgumentNullException">If model or reader is null.</exception>
        public IConstraint[] DeserializeConstraints(TextReader reader, IGanttModel model)
        {
            return DeserializeConstraints(new XmlTextReader(reader), model);
        }

        /// <summary>
        /// Deserializes new constraints from the specified XML reader.
        /// </summary>
        /// <param name="model">The model to enrich.</param>
        /// <param name="reader">The reader from where the model will be retrieved.</param>
        /// <returns>The constraints to which were added to the model.</returns>
        /// <exception cref="System.ArgumentNullException">If model or reader is null.</exception>
        public IConstraint[] DeserializeConstraints(XmlReader reader, IGanttModel model)
        {
            XmlDocument doc = CreateXmlDocument();
            LoadDocument(doc, reader);

            Context ctx = CreateContext(model);

            BeforeDeserializing(doc, ctx);

            IConstraint[] constraints = DeserializeConstraints(doc.DocumentElement, ctx);

            AfterDeserializing(doc, ctx);

            return constraints;
        }

        /// <summary>
        /// Deserializes new reservations from the specified stream.
        /// </summary>
        /// <param name="model">The model to enrich.</param>
        /// <param name="stream">The stream from where the model will be retrieved.</param>
        /// <returns>The reservations to which were added to the model.</returns>
        /// <exception cref="System.ArgumentNullException">If model or stream is null.</exception>
        public IReservation[] DeserializeReservations(Stream stream, IGanttModel model)
        {
            return DeserializeReservations(new XmlTextReader(stream), model);
        }

        /// <summary>
        /// Deserializes new reservations from the specified text reader.
        /// </summary>
        /// <param name="model">The model to enrich.</param>
        /// <param name="reader">The reader from where the model will be retrieved.</param>
        /// <returns>The reservations to which were added to the model.</returns>
        /// <exception cref="System.ArgumentNullException">If model or reader is null.</exception>
        public IReservation[] DeserializeReservations(TextReader reader, IGanttModel model)
        {
            return DeserializeReservations(new XmlTextReader(reader), model);
        }

        /// <summary>
        /// Deserializes new reservations from the specified XML reader.
        /// </summary>
        /// <param name="model">The model to enrich.</param>
        /// <param name="reader">The reader from where the model will be retrieved.</param>
        /// <returns>The reservations to which were added to the model.</returns>
        /// <exception cref="System.ArgumentNullException">If model or reader is null.</exception>
        public IReservation[] DeserializeReservations(XmlReader reader, IGanttModel model)
        {
            XmlDocument doc = CreateXmlDocument();
            LoadDocument(doc, reader);

            Context ctx = CreateContext(model);
            BeforeDeserializing(doc, ctx);

            IReservation[] reservations = DeserializeReservations(doc.DocumentElement, ctx);

            AfterDeserializing(doc, ctx);

            return reservations;
        }

        /// <summary>
        /// Triggers the <see cref="XmlElementSerialized"/> event.
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnXmlElementSerialized(XmlElementSerializedEventArgs e)
        {
            if (this.XmlElementSerialized != null)
                this.XmlElementSerialized(this, e);
        }

        /// <summary>
        /// Triggers the <see cref="XmlElementDeserialized"/> event.
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnXmlElementDeserialized(XmlElementSerializedEventArgs e)
        {
            if (this.XmlElementDeserialized != null)
                this.XmlElementDeserialized(this, e);
        }

        internal static HashSet GetExcludedProperties(object instance)
        {
            if (instance is IActivity)
                return _ActivityBaseAttributes;
            if (instance is IResource)
                return _ResourceBaseAttributes;
            if (instance is IConstraint)
                return _ConstraintBaseAttributes;
            if (instance is IReservation)
                return _ReservationBaseAttributes;
            if (instance is IGanttModel)
                return _ModelBaseAttributes;
            return null;
        }

        /// <summary>
        /// Called in the serialization process to construct the context of the serialization.
        /// </summary>
        /// <remarks>
        /// The context contains all the information relative to the serialization of an 
        /// model, such that overriding classes may provide their own context information
        /// more suitable for their needs.
        /// </remarks>
        /// <param name="model">The model to be serialized</param>
        /// <returns>The context of the serialization</returns>
        protected virtual Context CreateContext(IGanttModel model)
        {
            return new Context(this, model);
        }

        /// <summary>
        /// Called to provide an <see cref="System.Xml.XmlUrlResolver"/> to an XmlTextReader.
        /// </summary>
        /// <remarks>
        /// Can be overriden to provide an XmlResolver that ignores the Xml DocType.
        /// </remarks>
        protected virtual XmlUrlResolver GetXmlUrlResolver()
        {
            return SDXLResolver.Instance;
        }

        /// <summary>
        /// Called during serialization to load a document.
        /// </summary>
        /// <remarks>
        /// Can be called to populate an <see cref="System.Xml.XmlDocument"/>
        /// with the attributes and elements set by a <see cref="System.Xml.XmlReader"/>walk.
        /// </remarks>
        /// <param name="document">The document to load</param>
        /// <param name="reader">The reader that will be used to load the document</param>
        protected virtual void LoadDocument(XmlDocument document, XmlReader reader)
        {
            NamedPermissionSet fullTrust = new NamedPermissionSet("FullTrust");
            fullTrust.Assert();
            try
            {
                XmlResolver resolver = GetXmlUrlResolver();

                XmlTextReader textReader = reader as XmlTextReader;
			    if (textReader != null) textReader.XmlResolver = resolver;
			    else {
				    XmlValidatingReader validatingReader = reader as XmlValidatingReader;
					if (validatingReader != null) validatingReader.XmlResolver = resolver;
				    else document.XmlResolver = resolver;
				}
            } 
			finally
                {
                    CodeAccessPermission.RevertAssert();
                }
            document.Load(reader);
        }

        /// <summary>
        /// Called after the document has been resolved but before deserialization takes place.
        /// </summary>
        /// <remarks>
        /// Can be overridden in derived classes to handle custom document information (attributes,
        /// elements, etc.) that cannot be handled by the <see cref="XmlElementDeserialized"/>
        /// event generated by the XmlSerializer base class.
        /// </remarks>
        protected virtual void BeforeDeserializing(XmlDocument document, Context context)
        {
        }

        /// <summary>
        /// Called after deserialization takes place.
        /// </summary>
        /// <remarks>
        /// Can be overridden in derived classes to handle custom document information (attributes,
        /// elements, etc.) that cannot be handled by the <see cref="XmlElementDeserialized"/>
        ///  event generated by the XmlSerializer base class.
        /// </remarks>
        protected virtual void AfterDeserializing(XmlDocument document, Context context)
        {
        }

        /// <summary>
        /// Called before the model document is saved.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Can be overridden in derived classes to handle custom document information
        /// (attributes, elements, etc.) that cannot be handled by the
        /// <see cref="XmlElementSerialized"/> event generated by the XmlSerializer base class.
        /// This method be called just before writing out the resulting xml document.  This method
        /// provides the last chance to modify the XmlDocument returned.
        /// </para>
        /// </remarks>
        protected virtual void BeforeSerializing(XmlDocument document, Context context)
        {
        }

        /// <summary>
        /// Called after the model document is saved.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Can be overridden in derived classes to handle custom document
        /// information (attributes, elements, etc.) that cannot be handled
        /// by the <see cref="XmlElementSerialized"/> event generated
        /// by the XmlSerializer base class. This method is called after the model
        /// has been serialized and saved. It's main purpose is to allow any
        /// clean up actions required after serialization was completed.
        /// </para>
        /// </remarks>
        protected virtual void AfterSerializing(XmlDocument document, Context context)
        {
        }

        private XmlWriter CreateXmlWriter(Stream stream)
        {
            XmlTextWriter writer = new XmlTextWriter(stream, null);
            writer.Formatting = System.Xml.Formatting.Indented;
            writer.Indentation = 2;
            return writer;
        }

        private XmlWriter CreateXmlWriter(TextWriter writer)
        {
            XmlTextWriter xmlWriter = new XmlTextWriter(writer);
            xmlWriter.Formatting = System.Xml.Formatting.Indented;
            xmlWriter.Indentation = 2;
            return xmlWriter;
        }

        /// <summary>
        /// Creates the XmlDocument for the serialized content.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// The XmlSerializer base class calls this method to create the XmlDocument.
        /// Useful when overridden in derived classes to initialize the internal
        /// handling of an XmlDocument.
        /// </para>
        /// </remarks>
        protected virtual XmlDocument CreateXmlDocument()
        {
            return new XmlDocument();
        }

        private void ChangeConstraintsActivityIDs(XmlElement constraints, string id, string oldId)
        {
            foreach (XmlNode node in constraints.ChildNodes)
            {
                if (node is XmlElement)
                {
                    XmlAttribute from = node.Attributes["from"];
                    if (from != null && from.InnerText == oldId)
                        from.InnerText = id;
                    XmlAttribute to = node.Attributes["to"];
                    if (to != null && to.InnerText == oldId)
                        to.InnerText = id;
                }
            }
        }

        private void ChangeReservationsActivityIDs(XmlElement reservations, string id, string oldId)
        {
            foreach (XmlNode node in reservations.ChildNodes)
            {
                if (node is XmlElement)
                {
                    XmlAttribute attr = node.Attributes["activity"];
                    if (attr != null && attr.InnerText == oldId)
                        attr.InnerText = id;
                }
            }
        }

        private void ActivityIDChanged(XmlDocument document, string id, string oldId)
        {
            XmlElement constraints = document.DocumentElement["constraints"];
            if (constraints != null)
                ChangeConstraintsActivityIDs(constraints, id, oldId);

            XmlElement reservations = document.DocumentElement["reservations"];
            if (reservations != null)
                ChangeReservationsActivityIDs(reservations, id, oldId);
        }

        private void ChangeReservationsResourceIDs(XmlElement reservations, string id, string oldId)
        {
            foreach (XmlNode node in reservations.ChildNodes)
            {
                if (node is XmlElement)
                {
                    XmlAttribute attr = node.Attributes["resource"];
                    if (attr != null && attr.InnerText == oldId)
                        attr.InnerText = id;
                }
            }
        }

        private void ResourceIDChanged(XmlDocument document, string id, string oldId)
        {
            XmlElement reservations = document.DocumentElement["reservations"];
            if (reservations != null)
                ChangeReservationsResourceIDs(reservations, id, oldId);
        }

        private void SerializeModelProperties(XmlElement node, Context context)
        {
            context.SerializeXmlProperties(node, context.GanttModel, this);
        }

        private void DeserializeModelProperties(XmlElement element, Context context)
        {
            foreach (XmlNode child in element.ChildNodes)
                if (child is XmlElement && child.Name == "property")
                {
                    XmlElement node = (XmlElement)child;
                    context.DeserializeXmlProperty(node, context.GanttModel);
                    XmlElementSerializedEventArgs e = context.Args;
                    e.SetValues(node, context.GanttModel, context);
                    OnXmlElementDeserialized(e);
                }
        }

        private void SerializeResourcesElement(XmlElement node, IResourceCollection resources, Context context)
        {
			IResource[] array = new IResource[resources.Count];
			resources.CopyTo(array, 0);
			SerializeResourcesElement(node, array, context);
		}
		
		private void SerializeResourcePropertyDescriptors(XmlElement node, Context context)
		{
			XmlElement root = node.OwnerDocument.CreateElement("properties");
			context.SerializeXmlPropertyDescriptors(root, typeof(IResource));

			if (root.HasChildNodes)
				node.AppendChild(root);
		}

        private void SerializeResourcesElement(XmlElement node, IResource[] resources, Context context)
        {
            XmlElement root = node.OwnerDocument.CreateElement("resources");
            node.AppendChild(root);

            SerializeResourcePropertyDescriptors(root, context);
            SerializeResources(root, resources, context);

            XmlElementSerializedEventArgs e = context.Args;
            e.SetValues(root, resources, context);
            OnXmlElementSerialized(e);
        }

        private void SerializeResources(XmlElement node, IResourceCollection resources, Context context)
        {
			IResource[] array = new IResource[resources.Count];
			resources.CopyTo(array, 0);
			SerializeResources(node, array, context);
		}
		
        /// <summary>
        /// Generates the XML elements for specified list of resources.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Called by <see cref="SerializeResource"/> to iterate a list of 
        /// resources and generate the required XML elements.
        /// </para>
        /// </remarks>
        protected virtual void SerializeResources(XmlElement node, IResource[] resources, Context context)
        {
            foreach (IResource resource in resources)
            {
				if (!context.Contains(resource))
				{
					SerializeResourceElement(node, resource, context);
					context.AddResource(resource);
				}
			}
        }

        private void SerializeResourceElement(XmlElement node, IResource resource, Context context)
        {
            XmlElement resourceElement = node.OwnerDocument.CreateElement("resource");
            node.AppendChild(resourceElement);

            SerializeResource(resourceElement, resource, context);

            XmlElementSerializedEventArgs e = context.Args;
            e.SetValues(resourceElement, resource, context);
            OnXmlElementSerialized(e);
        }

        /// <summary>
        /// Generates the XML attributes and sub-elements for the specified resource.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Synchronize the public name of this activity and the name specified
        /// by the resource so that they can both be used for determining a
        /// resource's name.
        /// </para>
        /// </remarks>
        protected virtual void SerializeResource(XmlElement element, IResource resource, Context context)
        {
            element.SetAttribute("id", resource.ID);

            if (resource.Name != null && resource.Name.Length > 0)
                element.SetAttribute("name", resource.Name);

            element.SetAttribute("quantity", context.ConvertToString(resource.MaxUnits));

            if (resource.Info != null && resource.Info.Length > 0)
                element.SetAttribute("info", resource.Info);

            SerializeCustomResourceProperties(element, resource, context);

            if (resource.ChildResources.Count != 0)
                SerializeResources(element, resource.ChildResources, context);
        }

        /// <summary>
        /// Generates the XML attributes for a custom resource.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Can be overridden in derived classes. Multiple calls to XmlSetAttribute are
        /// made to generate the required XML code for the custom resource
        /// attributes. This method should be used only for custom resources
        /// (explicit properties on the derrived  resource object). Standard
        /// resource attributes are all provided in <see cref="SerializeResource"/>.
        /// </para>
        /// </remarks>
        protected virtual void SerializeCustomResourceProperties(XmlElement element, IResource resource, Context context)
        {
            context.SerializeXmlProperties(element, resource, this);
        }

		private void SerializeActivityPropertyDescriptors(XmlElement node, Context context)
		{
			XmlElement root = node.OwnerDocument.CreateElement("properties");
			context.SerializeXmlPropertyDescriptors(root, typeof(IActivity));

			if (root.HasChildNodes)
				node.AppendChild(root);
		}
		
        private void SerializeActivitiesElement(XmlElement node, IActivityCollection activities, Context context)
        {
			IActivity[] array = new IActivity[activities.Count];
			activities.CopyTo(array, 0);
			SerializeActivitiesElement(node, array, context);
		}
		
        private void SerializeActivitiesElement(XmlElement node, IActivity[] activities, Context context)
        {
            XmlElement root = node.OwnerDocument.CreateElement("activities");
            root.SetAttribute("dateFormat", context.DateFormat);
            node.AppendChild(root);

            SerializeActivityPropertyDescriptors(root, context);
            SerializeActivities(root, activities, context);

            XmlElementSerializedEventArgs e = context.Args;
            e.SetValues(root, activities, context);
            OnXmlElementSerialized(e);
        }

        private void SerializeActivities(XmlElement node, IActivityCollection activities, Context context)
        {
			IActivity[] array = new IActivity[activities.Count];
			activities.CopyTo(array, 0);
			SerializeActivities(node, array, context);
		}
		
        /// <summary>
        /// Generates the XML elements for the list of activities specified.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Called to iterate an array of activities and generate the required XML elements. 
        /// </para>
        /// </remarks>
        protected virtual void SerializeActivities(XmlElement node, IActivity[] activities, Context context)
        {
            foreach (IActivity activity in activities)
            {
				if (!context.Contains(activity))
				{
					SerializeActivityElement(node, activity, context);
					context.AddActivity(activity);
				}
			}
        }

        private void SerializeActivityElement(XmlElement node, IActivity activity, Context context)
        {
            XmlElement activityElement = node.OwnerDocument.CreateElement("activity");
            node.AppendChild(activityElement);

            SerializeActivity(activityElement, activity, context);

            XmlElementSerializedEventArgs e = context.Args;
            e.SetValues(activityElement, activity, context);
            OnXmlElementSerialized(e);
        }

        /// <summary>
        /// Generates the XML attributes and sub-elements for the activity specified.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Synchronize the public name of this activity and the name specified
        /// by the activity so that they can both be used for determining an
        /// activity's name.
        /// </para>
        /// </remarks>
        protected virtual void SerializeActivity(XmlElement element, IActivity activity, Context context)
        {
            element.SetAttribute("id", activity.ID);

            if (activity.Name != null && activity.Name.Length > 0)
                element.SetAttribute("name", activity.Name);

            element.SetAttribute("start", context.ConvertToString(activity.StartTime));
            DateTime end = context.AutoMilestone && activity.Milestone ? activity.StartTime : activity.EndTime;
            element.SetAttribute("end", context.ConvertToString(end));

            if (activity.Info != null && activity.Info.Length > 0)
                element.SetAttribute("info", activity.Info);

            SerializeCustomActivityProperties(element, activity, context);

            if (activity.ChildActivities.Count != 0)
                SerializeActivities(element, activity.ChildActivities, context);
        }

        /// <summary>
        ///  Generates the XML attributes for a custom activity.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Can be overridden in derived classes. Multiple calls to
        /// <see cref="System.Xml.XmlElement.SetAttribute"/> are
        /// made to generate the required XML code for the custom activity attributes.
        /// This method should be used only for custom activities (explicit
        /// properties on the derrived activity object). Standard activity attributes
        /// are all provided in <see cref="SerializeActivity(XmlElement, IActivity,Context)"/>.
        /// </para>
        /// </remarks>
        protected virtual void SerializeCustomActivityProperties(XmlElement element, IActivity activity, Context context)
        {
            context.SerializeXmlProperties(element, activity, this);
        }
		
		private void SerializeConstraintsElement(XmlElement node, IConstraintCollection constraints, Context context)
		{
			IConstraint[] array = new IConstraint[constraints.Count];
			constraints.CopyTo(array, 0);
			SerializeConstraintsElement(node, array, context);
		}
		
		private void SerializeConstraintPropertyDescriptors(XmlElement node, Context context)
		{
			XmlElement root = node.OwnerDocument.CreateElement("properties");
			context.SerializeXmlPropertyDescriptors(root, typeof(IConstraint));

			if (root.HasChildNodes)
				node.AppendChild(root);
		}
		
		private void SerializeConstraintsElement(XmlElement node, IConstraint[] constraints, Context context)
        {
            XmlElement root = node.OwnerDocument.CreateElement("constraints");
            node.AppendChild(root);
            
            SerializeConstraintPropertyDescriptors(root, context);
            SerializeConstraints(root, constraints, context);

            XmlElementSerializedEventArgs e = context.Args;
            e.SetValues(root, constraints, context);
            OnXmlElementSerialized(e);
        }

        private void SerializeConstraintElement(XmlElement node, IConstraint constraint, Context context)
        {
            XmlElement constraintElement = node.OwnerDocument.CreateElement("constraint");
            node.AppendChild(constraintElement);

            SerializeConstraint(constraintElement, constraint, context);

            XmlElementSerializedEventArgs e = context.Args;
            e.SetValues(constraintElement, constraint, context);
            OnXmlElementSerialized(e);
        }

        /// <summary>
        /// Generates the XML element for the list of constraints specified.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// This method is called for an array of constraints. It generates all
        /// the required XML attributes and elements for each constraint whose
        /// activities have been serialized.
        /// </para>
        /// </remarks>
        protected virtual void SerializeConstraints(XmlElement node, IConstraint[] constraints, Context context)
        {
            foreach (IConstraint constraint in constraints)
                if (context.Contains(constraint.FromActivity) && context.Contains(constraint.ToActivity))
                    	SerializeConstraintElement(node, constraint, context);
        }

        /// <summary>
        /// Generates the XML attributes and sub-elements for the specified constraint.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// This method generates all the required XML attributes and elements for
        /// the given constraint.
        /// </para>
        /// </remarks>
        /// <seealso cref="IConstraint"/>
        protected virtual void SerializeConstraint(XmlElement element, IConstraint constraint, Context context)
        {
            element.SetAttribute("from", constraint.FromActivity.ID);
            element.SetAttribute("to", constraint.ToActivity.ID);
            element.SetAttribute("type", context.ConvertToString(constraint.Type));

            if (constraint.Info != null && constraint.Info.Length > 0)
                element.SetAttribute("info", constraint.Info);

            SerializeCustomConstraintProperties(element, constraint, context);
        }

        /// <summary>
        /// Generates the XML elements for a custom constraint.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Can be overridden in derived classes. Multiple calls to
        /// <see cref="System.Xml.XmlElement.SetAttribute"/>
        /// are made to generate the required XML code for the custom constraint attributes.
        /// This method should be used only for custom constraints (explicit properties on the
        /// derrived constraint object).
        /// Standard constraint attributes are all provided in <see cref="SerializeConstraint"/>.
        /// </para>
        /// </remarks>
        protected virtual void SerializeCustomConstraintProperties(XmlElement element, IConstraint constraint, Context context)
        {
            context.SerializeXmlProperties(element, constraint, this);
        }

		private void SerializeReservationsElement(XmlElement node, IReservationCollection reservations, Context context)
		{
			IReservation[] array = new IReservation[reservations.Count];
			reservations.CopyTo(array, 0);
			SerializeReservationsElement(node, array, context);
		}
		
		private void SerializeReservationPropertyDescriptors(XmlElement node, Context context)
		{
			XmlElement root = node.OwnerDocument.CreateElement("properties");
			context.SerializeXmlPropertyDescriptors(root, typeof(IReservation));

			if (root.HasChildNodes)
				node.AppendChild(root);
		}
		
        private void SerializeReservationsElement(XmlElement node, IReservation[] reservations, Context context)
        {
            XmlElement root = node.OwnerDocument.CreateElement("reservations");
            node.AppendChild(root);
            
            SerializeReservationPropertyDescriptors(root, context);
            SerializeReservations(root, reservations, context);

            XmlElementSerializedEventArgs e = context.Args;
            e.SetValues(root, reservations, context);
            OnXmlElementSerialized(e);
        }

        private void SerializeReservationElement(XmlElement node, IReservation reservation, Context context)
        {
            XmlElement reservationElement = node.OwnerDocument.CreateElement("reservation");
            node.AppendChild(reservationElement);

            SerializeReservation(reservationElement, reservation, context);

            XmlElementSerializedEventArgs e = context.Args;
            e.SetValues(reservationElement, reservation, context);
            OnXmlElementSerialized(e);
        }
        
        /// <summary>
        /// Generates the XML elements for the list of reservations specified.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// This method is called for an array of reservations. It generates all
        /// the required XML attributes and elements for each reservation.
        /// </para>
        /// </remarks>
        protected virtual void SerializeReservations(XmlElement node, IReservation[] reservations, Context context)
        {
            foreach (IReservation reservation in reservations)
                SerializeReservationElement(node, reservation, context);
        }

        /// <summary>
        /// Generates the XML attributes and sub-elements for the reservation specified.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// This method generates all the required XML attributes and elements for the given
        /// reservation.
        /// </para>
        /// </remarks>
        protected virtual void SerializeReservation(XmlElement element, IReservation reservation, Context context)
        {
            element.SetAttribute("resource", reservation.Resource.ID);
            element.SetAttribute("activity", reservation.Activity.ID);

            if (reservation.Info != null && reservation.Info.Length > 0)
                element.SetAttribute("info", reservation.Info);

            SerializeCustomReservationProperties(element, reservation, context);
        }

        /// <summary>
        /// Generates the XML attributes for a custom reservation.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Called by <see cref="SerializeReservation"/> to generate the code for a custom
        /// reservation. Can be overridden in derived classes. Multiple calls to
        /// <see cref="System.Xml.XmlElement.SetAttribute"/>
        /// are made to generate the required XML code for the custom reservation attributes.
        /// This method should be used only for custom reservations (explicit properties on the
        /// derrived reservation object).
        /// Standard reservation attributes are all provided in <see cref="SerializeReservation"/>.
        /// </para>
        /// </remarks>
        protected virtual void SerializeCustomReservationProperties(XmlElement element, IReservation reservation, Context context)
        {
            context.SerializeXmlProperties(element, reservation, this);
        }
        
        private void DeserializeResourcePropertyDescriptors(XmlElement element, Context context)
        {
            XmlElement elem = element["properties"];
            if (elem == null)
                return;

            context.DeserializeXmlPropertyDescriptors(elem, typeof(IResource));
        }

        private IResource[] DeserializeResources(XmlElement document, Context context)
        {
            XmlElement resources = document["resources"];

            if (resources != null)
            {
				DeserializeResourcePropertyDescriptors(resources, context);

                ArrayList list = new ArrayList();
                foreach (XmlNode node in resources.ChildNodes)
                    if (node is XmlElement && node.Name == "resource")
                    {
                        IResource res = DeserializeResource(node as XmlElement, context);
                        if (res != null)
                        {
                            list.Add(res);
                            XmlElementSerializedEventArgs e = context.Args;
                            e.SetValues(node as XmlElement, res, context);
                            OnXmlElementDeserialized(e);
                        }
                    }
                IResource[] array = (IResource[])list.ToArray(typeof(IResource));
                {
                    XmlElementSerializedEventArgs e = context.Args;
                    e.SetValues(resources, array, context);
                    OnXmlElementDeserialized(e);
                    return array;
                }
            }
            return new IResource[0];
        }

        /// <summary>
        /// Creates a the <see cref="IResource"/> object from the specified <see cref="XmlElement"/> object.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        ///  If one or many errors related to attribute or element values are
        /// encountered, these errors are set in a list, which is returned to
        /// the calling routine. The return value is a List to which these
        /// errors are added.
        /// </para>
        /// </remarks>
        protected virtual IResource DeserializeResource(XmlElement resource, Context context)
        {
            XmlAttribute id = resource.Attributes["id"];
            if (id == null)
                throw new XmlException("Missing 'id' attribute for a resource", null);

            IResource obj = context.GetNewResource(id.InnerText);

            DeserializeResourceAttributes(resource.Attributes, obj, context);
            DeserializeResourceElements(resource.ChildNodes, obj, context);

            return obj;
        }

        private void DeserializeResourceAttributes(XmlAttributeCollection attributes, IResource resource, Context context)
        {
            foreach (XmlAttribute attr in attributes)
                if (attr.Name != "id")
                    DeserializeResourceAttribute(attr, resource, context);
        }

        /// <summary>
        /// Called during deserialization to handle each attribute that has been deserialized.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Can be overridden in derived classes. This method is called once for
        /// each resource attribute encountered during deserialization of a given
        /// element or inserver document. This method can be overridden to call 
        /// intermediate handling routines, and/or handle custom content specified
        /// in the src document only.
        /// </para>
        /// </remarks>
        protected virtual void DeserializeResourceAttribute(XmlAttribute attribute, IResource resource, Context context)
        {
            string name = attribute.Name;
            if (name == "name")
            {
                resource.Name = attribute.InnerText;
                return;
            }
            if (name == "quantity")
            {
                resource.MaxUnits = (float)XmlConvert.ToDouble(attribute.InnerText);
                return;
            }
			if (name == "info")
            {
                resource.Info = attribute.InnerText;
                return;
            }
        }

        private void DeserializeResourceElements(XmlNodeList elements, IResource resource, Context context)
        {
            foreach (XmlNode node in elements)
                if (node is XmlElement)
                {
                    DeserializeResourceElement(node as XmlElement, resource, context);
                    XmlElementSerializedEventArgs e = context.Args;
                    e.SetValues(node as XmlElement, resource, context);
                    OnXmlElementDeserialized(e);
                }
        }

        /// <summary>
        /// Called during deserialization to handle each element that has been deserialized. 
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Can be overridden in derived classes. This method is called once for
        /// each resource element encountered during deserialization of a given
        /// resource. This method can be overridden to call intermediate handling
        /// routines, and/or handle custom content specified in the src document
        /// only.
        /// </para>
        /// </remarks>
        /// <seealso cref="DeserializeResource"/>
        protected virtual void DeserializeResourceElement(XmlElement element, IResource resource, Context context)
        {
            string name = element.Name;
			if (name == "resource")
			{
				IResource res = DeserializeResource(element, context);
				resource.ChildResources.Add(res);
				return;
			}
			if (name == "property")
            {
				context.DeserializeXmlProperty(element, resource);
                return;
            }
        }

        private void DeserializeActivityPropertyDescriptors(XmlElement element, Context context)
        {
            XmlElement elem = element["properties"];
            if (elem == null)
                return;

            context.DeserializeXmlPropertyDescriptors(elem, typeof(IActivity));
        }
		
        private IActivity[] DeserializeActivities(XmlElement document, Context context)
        {
            XmlElement node = document["activities"];

            if (node != null)
            {
                if (node.Attributes["dateFormat"] != null)
                    context.DateFormat = node.Attributes["dateFormat"].InnerText;
                
                DeserializeActivityPropertyDescriptors(node, context);
                
                ArrayList list = new ArrayList();
                foreach (XmlNode n in node.ChildNodes)
                    if ((n is XmlElement) && (n.Name == "activity"))
                    {
                        IActivity newActivity = DeserializeActivity(n as XmlElement, context);
                        if (newActivity != null)
                        {
                            list.Add(newActivity);
                            XmlElementSerializedEventArgs e = context.Args;
                            e.SetValues(n as XmlElement, newActivity, context);
                            OnXmlElementDeserialized(e);
                        }
                    }
	                IActivity[] array = (IActivity[])list.ToArray(typeof(IActivity));
                {
                    XmlElementSerializedEventArgs e = context.Args;
                    e.SetValues(node, array, context);
                    OnXmlElementDeserialized(e);
                    return array;
                }
            }
            return new IActivity[0];
        }

        /// <summary>
        /// Creates a the <see cref="IActivity"/> object from the specified <see cref="XmlElement"/> object.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// The return value is the new model.
        /// </para>
        /// </remarks>
        protected virtual IActivity DeserializeActivity(XmlElement activity, Context context)
        {
            XmlAttribute id = activity.Attributes["id"];
            if (id == null)
                throw new XmlException("Missing 'id' attribute for an activity", null);

            IActivity obj = context.GetNewActivity(id.InnerText);

            DeserializeActivityAttributes(activity.Attributes, obj, context);
            DeserializeActivityElements(activity.ChildNodes, obj, context);
            
            if (context.AutoMilestone && !obj.Milestone && obj.Duration == TimeSpan.Zero)
            	obj.Milestone = true;
            
            return obj;
        }

        private void DeserializeActivityAttributes(XmlAttributeCollection attributes, IActivity activity, Context context)
        {
            foreach (XmlAttribute attr in attributes)
                if (attr.Name != "id")
                    DeserializeActivityAttribute(attr, activity, context);
        }

        /// <summary>
        /// Called during deserialization to handle each attribute that has been deserialized.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Can be overridden in derived classes. This method is called once for
        /// each activity attribute encountered during deserialization of a given
        /// element or inserver document. This method can be overridden to call 
        /// intermediate handling routines, and/or handle custom content specified
        /// in the src document only.
        /// </para>
        /// </remarks>
        protected virtual void DeserializeActivityAttribute(XmlAttribute attribute, IActivity activity, Context context)
        {
            string name = attribute.Name;
            if (name == "name")
            {
                activity.Name = attribute.InnerText;
                return;
            }
            if (name == "start")
            {
                activity.StartTime = XmlConvert.ToDateTime(attribute.InnerText, context.DateFormat);
                return;
            }
            if (name == "end")
            {
                activity.EndTime = XmlConvert.ToDateTime(attribute.InnerText, context.DateFormat);
                return;
            }
            if (name == "complete")
            {
                activity.WorkComplete = (float)XmlConvert.ToDouble(attribute.InnerText);
                return;
            }
			if (name == "info")
            {
                activity.Info = attribute.InnerText;
                return;
            }
			if (name == "milestone")
            {
                activity.Milestone = XmlConvert.ToBoolean(attribute.InnerText);
                return;
            }
        }

        private void DeserializeActivityElements(XmlNodeList elements, IActivity activity, Context context)
        {
            foreach (XmlNode node in elements)
                if (node is XmlElement)
                {
                    DeserializeActivityElement(node as XmlElement, activity, context);
                    XmlElementSerializedEventArgs e = context.Args;
                    e.SetValues(node as XmlElement, activity, context);
                    OnXmlElementDeserialized(e);
                }
        }

        /// <summary>
        /// Called during deserialization to handle each element that has been deserialized. 
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Can be overridden in derived classes. This method is called once for
        /// each activity element encountered during deserialization of a given
        /// activity. This method can be overridden to call intermediate handling
        /// routines, and/or handle custom content specified in the src document
        /// only.
        /// </para>
        /// </remarks>
        /// <seealso cref="DeserializeActivity"/>
        protected virtual void DeserializeActivityElement(XmlElement element, IActivity activity, Context context)
        {
            string name = element.Name;
            if (name == "activity")
            {
                IActivity a = DeserializeActivity(element, context);
				activity.ChildActivities.Add(a);
                return;
            }
			if (name == "property")
            {
				context.DeserializeXmlProperty(element, activity);
                return;
            }
        }
		
        private void DeserializeConstraintPropertyDescriptors(XmlElement element, Context context)
        {
            XmlElement elem = element["properties"];
            if (elem == null)
                return;

            context.DeserializeXmlPropertyDescriptors(elem, typeof(IConstraint));
        }

        private IConstraint[] DeserializeConstraints(XmlElement document, Context context)
        {
            XmlElement cons = document["constraints"];

            if (cons != null)
            {
				DeserializeConstraintPropertyDescriptors(cons, context);
				
                ArrayList list = new ArrayList();
                foreach (XmlNode node in cons.ChildNodes)
                    if (node is XmlElement && node.Name == "constraint")
                    {
                        IConstraint res = DeserializeConstraint(node as XmlElement, context);
                        if (res != null)
                        {
                            list.Add(res);
                            XmlElementSerializedEventArgs e = context.Args;
                            e.SetValues(node as XmlElement, res, context);
                            OnXmlElementDeserialized(e);
                        }
                    }
	                IConstraint[] array = (IConstraint[])list.ToArray(typeof(IConstraint));
		            {
                    XmlElementSerializedEventArgs e = context.Args;
                    e.SetValues(cons, array, context);
                    OnXmlElementDeserialized(e);
                        return array;
                    }
            }
            return new IConstraint[0];
        }

        /// <summary>
        /// Creates a the <see cref="IConstraint"/> object from the specified <see cref="XmlElement"/> object.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// The deserializer will try to resolve the <see cref="IActivity"/>
        /// objects.
        /// </para>
        /// </remarks>
        protected virtual IConstraint DeserializeConstraint(XmlElement constraint, Context context)
        {
            XmlAttribute fromAttr = constraint.Attributes["from"];
            XmlAttribute toAttr = constraint.Attributes["to"];
            XmlAttribute typeAttr = constraint.Attributes["type"];

            if (fromAttr == null || toAttr == null || typeAttr == null)
                throw new XmlException("Missing attribute for a constraint", null);
            
            IActivity predecessor = context.GetActivity(fromAttr.InnerText);
            IActivity successor = context.GetActivity(toAttr.InnerText);
            ConstraintType type = (ConstraintType) context.ConvertFromString(typeAttr.InnerText, typeof(ConstraintType));
            
			IConstraint con = context.CreateConstraint(predecessor, successor, type);
            
			DeserializeConstraintAttributes(constraint.Attributes, con, context);
            DeserializeConstraintElements(constraint.ChildNodes, con, context);

            return con;
        }

        private void DeserializeConstraintAttributes(XmlAttributeCollection attributes, IConstraint constraint, Context context)
        {
			foreach (XmlAttribute attr in attributes)
                if ((attr.Name != "from") && (attr.Name != "to") && (attr.Name != "type"))
                    DeserializeConstraintAttribute(attr, constraint, context);
        }

        /// <summary>
        /// Called during deserialization to handle each attribute that has been deserialized.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Can be overridden in derived classes. This method is called once for
        /// each constraint attribute encountered during deserialization of a given
        /// element or inserver document. This method can be overridden to call 
        /// intermediate handling routines, and/or handle custom content specified
        /// in the src document only.
        /// </para>
        /// </remarks>
        protected virtual void DeserializeConstraintAttribute(XmlAttribute attribute, IConstraint constraint, Context context)
        {
            if (attribute.Name == "info")
                constraint.Info = attribute.InnerText;
        }

        private void DeserializeConstraintElements(XmlNodeList elements, IConstraint constraint, Context context)
        {
            foreach (XmlNode node in elements)
                if (node is XmlElement)
                {
                    DeserializeConstraintElement(node as XmlElement, constraint, context);
                    XmlElementSerializedEventArgs e = context.Args;
                    e.SetValues(node as XmlElement, constraint, context);
                    OnXmlElementDeserialized(e);
                }
        }

        /// <summary>
        /// Called during deserialization to handle each element that has been deserialized. 
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Can be overridden in derived classes. This method is called once for
        /// each constraint element encountered during deserialization of a given
        /// constraint. This method can be overridden to call intermediate handling
        /// routines, and/or handle custom content specified in the src document
        /// only.
        /// </para>
        /// </remarks>
        /// <seealso cref="DeserializeConstraint"/>
        protected virtual void DeserializeConstraintElement(XmlElement element, IConstraint constraint, Context context)
        {
			if (element.Name == "property")
            {
				context.DeserializeXmlProperty(element, constraint);
                return;
            }
        }
		
        private void DeserializeReservationPropertyDescriptors(XmlElement element, Context context)
        {
            XmlElement elem = element["properties"];
            if (elem == null)
                return;

            context.DeserializeXmlPropertyDescriptors(elem, typeof(IReservation));
        }

        private IReservation[] DeserializeReservations(XmlElement document, Context context)
        {
            XmlElement res = document["reservations"];

            if (res != null)
            {
				DeserializeReservationPropertyDescriptors(res, context);

                ArrayList list = new ArrayList();
                foreach (XmlNode node in res.ChildNodes)
                    if (node is XmlElement && node.Name == "reservation")
                    {
                        IReservation r = DeserializeReservation(node as XmlElement, context);
                        if (r != null)
                        {
                            list.Add(r);
                            XmlElementSerializedEventArgs e = context.Args;
                            e.SetValues(node as XmlElement, r, context);
                            OnXmlElementDeserialized(e);
                        }
                    }
                IReservation[] array = (IReservation[])list.ToArray(typeof(IReservation));
                {
                    XmlElementSerializedEventArgs e = context.Args;
                    e.SetValues(res, array, context);
                    OnXmlElementDeserialized(e);
                    return array;
                }
            }
            return new IReservation[0];
        }

        /// <summary>
        /// Creates a the <see cref="IReservation"/> object from the specified <see cref="XmlElement"/> object.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// The return value is the new model.
        /// </para>
        /// </remarks>
        protected virtual IReservation DeserializeReservation(XmlElement reservation, Context context)
        {
            XmlAttribute actAttr = reservation.Attributes["activity"];
            XmlAttribute resAttr = reservation.Attributes["resource"];

            if (actAttr == null || resAttr == null)
                throw new XmlException("Missing attribute for a reservation", null);

            IResource resource = context.GetResource(resAttr.InnerText);
            IActivity activity = context.GetActivity(actAttr.InnerText);
            IReservation res = context.CreateReservation(activity, resource);
            
            DeserializeReservationAttributes(reservation.Attributes, res, context);
            DeserializeReservationElements(reservation.ChildNodes, res, context);

            return res;
        }

        private void DeserializeReservationAttributes(XmlAttributeCollection attributes, IReservation reservation, Context context)
        {
			foreach (XmlAttribute attr in attributes)
                if ((attr.Name != "activity") && (attr.Name != "resource"))
                    DeserializeReservationAttribute(attr, reservation, context);
        }

        /// <summary>
        /// Called during deserialization to handle each attribute that has been deserialized.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Can be overridden in derived classes. This method is called once for
        /// each reservation attribute encountered during deserialization of a given
        /// element or inserver document. This method can be overridden to call 
        /// intermediate handling routines, and/or handle custom content specified
        /// in the src document only.
        /// </para>
        /// </remarks>
        protected virtual void DeserializeReservationAttribute(XmlAttribute attribute, IReservation reservation, Context context)
        {
            if (attribute.Name == "units")
            {
                reservation.Units = (float)XmlConvert.ToDouble(attribute.InnerText);
                return;
            }
            if (attribute.Name == "info")
                reservation.Info = attribute.InnerText;
        }

        private void DeserializeReservationElements(XmlNodeList elements, IReservation reservation, Context context)
        {
            foreach (XmlNode node in elements)
                if (node is XmlElement)
                {
                    DeserializeReservationElement(node as XmlElement, reservation, context);
                    XmlElementSerializedEventArgs e = context.Args;
                    e.SetValues(node as XmlElement, reservation, context);
                    OnXmlElementDeserialized(e);
                }
        }

        /// <summary>
        /// Called during deserialization to handle each element that has been deserialized. 
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Can be overridden in derived classes. This method is called once for
        /// each reservation element encountered during deserialization of a given
        /// reservation. This method can be overridden to call intermediate handling
        /// routines, and/or handle custom content specified in the src document
        /// only.
        /// </para>
        /// </remarks>
        /// <seealso cref="DeserializeReservation"/>
        protected virtual void DeserializeReservationElement(XmlElement element, IReservation reservation, Context context)
        {
			if (element.Name == "property")
            {
				context.DeserializeXmlProperty(element, reservation);
                return;
            }
        }

        #region ISupportInitialize implementation.
		public void BeginInit()
		{
			_initializing = true;
		}

		public void EndInit()
		{
			_initializing = false;
			foreach (DictionaryEntry entry in _fileNames)
				LoadFileIntoModel(entry.Key as IGanttModel, entry.Value as string);
		}

		#region IExtenderProvider Members
		bool IExtenderProvider.CanExtend(object target)
		{
			return target is IGanttModel;
		}
		#endregion

		[Editor(typeof(SDXLGenericEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("The SDXL file to load into the model."),
		 DefaultValue(""),
         Category("Data")]
		public string GetFileName(IGanttModel model)
		{
			string o = _fileNames[model] as string;
			return (o != null) ? o : (o = String.Empty);
		}

		private void LoadFileIntoModel(IGanttModel model, string value)
		{
			model.BeginUpdate();
			try
			{
				model.Activities.Clear();
				model.Resources.Clear();

				if (value.Length != 0) {
					PermissionSet ps = new PermissionSet(null);
					ps.AddPermission(new FileIOPermission(System.Security.Permissions.PermissionState.Unrestricted));
					ps.AddPermission(new System.Net.WebPermission(System.Security.Permissions.PermissionState.Unrestricted));
					ps.Assert();
					XmlTextReader textReader = null;
					Stream stream = null;
					try
					{
						XmlUrlResolver urlResolver = new XmlUrlResolver();
						Uri uri = urlResolver.ResolveUri(null, value);
						stream = (Stream)urlResolver.GetEntity(uri, null, typeof(Stream));
						textReader = new XmlTextReader(uri.ToString(), stream);
						Deserialize(textReader, model);
					}
					finally
					{
						if (textReader != null)
							textReader.Close(); // this will close the underlying stream also
						else if (stream != null)
							stream.Close();
						CodeAccessPermission.RevertAssert();
					}
				}
			}
			finally
			{
				model.EndUpdate();
			}
		}

		public void SetFileName(IGanttModel model, string value)
		{
			if (model == null) return;
			
			if (value == null) value = String.Empty;

			if (value.Length == 0)
			{
				if (_fileNames.ContainsKey(model))
				{
					if (model is IComponent)
					{
						((IComponent) model).Disposed -= ModelDisposed;
					}
					_fileNames.Remove(model);
				}
			}
			else
			{
				if (model is IComponent)
				{
					((IComponent) model).Disposed += ModelDisposed;
				}
				_fileNames[model] = value;
			}

			if (!_initializing)
				LoadFileIntoModel(model, value);
		}
		#endregion

        private void ModelDisposed(object source, EventArgs e)
        {
            IGanttModel model = (IGanttModel)source;
            SetFileName(model, null);
        }

		private Hashtable _fileNames = new Hashtable();

		internal class SDXLGenericEditor : System.Drawing.Design.UITypeEditor
		{
			private System.Drawing.Design.UITypeEditor _filenameEditor = new SDXLFileNameEditor();
			private System.Drawing.Design.UITypeEditor _urlEditor = new SDXLUrlEditor();

			public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
			{
				return System.Drawing.Design.UITypeEditorEditStyle.Modal;
			}

			public bool IsInAWebForm(System.ComponentModel.IComponent component)
			{
				ISite site = component.Site;
				if (site == null) return false;
				IContainer container = site.Container;
				if (container == null) return false;
				foreach (IComponent cp in container.Components)
					if (cp is System.Web.UI.Control) return true;
				return false;
			}

			public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
			{
				IComponent cp = context.Instance as IComponent;
				if (cp == null)
					throw new NullReferenceException("SDXL Editor not connected !");
				System.Drawing.Design.UITypeEditor editor = IsInAWebForm(cp) ? _urlEditor : _filenameEditor;
				return editor.EditValue(context, provider, value);
			}

			internal class SDXLFileNameEditor : FileNameEditor
			{
				protected override void InitializeDialog(OpenFileDialog openFileDialog)
				{
					openFileDialog.Filter = "SDXL Files(*.sdxl)|*.sdxl";
					openFileDialog.Title = "Select SDXL File";
				}
			}

			internal class SDXLUrlEditor : System.Web.UI.Design.UrlEditor
			{
				protected override string Caption
				{
					get
					{
						return "Select SDXL URL";
					}
				}

				protected override string Filter
				{
					get
					{
						return "SDXL Files(*.sdxl)|*.sdxl";
					}
				}
			}
		}

		/// <summary>
		/// Context used during the serialization/deserialization of a <see cref="IGanttModel"/>
		/// </summary>
		/// <remarks>
		/// Instances of this type are passed as an argument of seriallization/deserialization events.
		/// This allows you to access information about what is being serialized/deserialized.
		/// </remarks>
		public class Context
		{
			private IGanttModel _model;
			private string _dateFormat;
			private bool _autoMilestone;
			private Hashtable _activityIDs = new Hashtable();
			private Hashtable _resourceIDs = new Hashtable();
			private Hashtable _serializableProperties = new Hashtable();
			private XmlElementSerializedEventArgs _event = new XmlElementSerializedEventArgs();
			private InternalDescriptorContext _converterContext;

			/// <summary>
			/// Creates a new context.
			/// </summary>
			/// <remarks>
			/// Do not call this constructor from your source code. This API is only usefull to people
			/// overriding this XML serializer.
			/// </remarks>
			/// <param name="serializer">The XML serializer used in the serialization/deserialization process.</param>
			/// <param name="model">The gantt model that is being serialized/deserialized</param>
			public Context(GanttModelXmlSerializer serializer, IGanttModel model)
			{
				_model = model;
				_dateFormat = serializer.DateFormat;
				_autoMilestone = serializer.AutoMilestone;
			}

			internal XmlElementSerializedEventArgs Args
			{
				get
				{
					return _event;
				}
			}

			/// <summary>
			/// Retrieves the model that is beeing serialized.
			/// </summary>
			/// <returns>The model that is being serialized.</returns>
			public IGanttModel GanttModel
			{
				get
				{
					return _model;
				}
			}
			
			public string DateFormat
			{
				get
				{
					return _dateFormat;
				}
				set
				{
					_dateFormat = value;
				}
			}

			public bool AutoMilestone
			{
				get
				{
					return _autoMilestone;
				}
				set
				{
					_autoMilestone = value;
				}
			}

            /// <summary>
            /// Get the Resource object from its String ID
            /// </summary>
            /// <param name="id">The activity ID of the resource to get.</param>
            /// <returns>The resource whose ID is specified.</returns>
            public IResource GetResource(string id)
            {
                IResource resource = _resourceIDs[id] as IResource;
                if (resource != null)
                    return resource;
                return _model.FindResource(id);
            }

			/// <summary>
			/// Creates a new resource.
			/// </summary>
			/// <param name="id">The XML ID of the new resource.</param>
			/// <remarks>
			/// <para>
            /// This method is called each time an XML ID must be converted to a
            /// <see cref="ILOG.Views.Gantt.IResource"/> object.  To create the new
            /// resource, this method calls <see cref="CreateResource"/> and
            /// adds the resource to the table of resources already serialized.
            /// </para>
			/// <para>
            /// You should override this method if you override <see cref="CreateResource"/>
            /// but not <see cref="DeserializeResource"/> that calls it.
			/// </para>
            /// <para>
            /// This method checks that the specified id does not already exist.
            /// If it does, another id is generated by calling <see cref="GetNewResourceID"/> and checks
            /// that it does not already exist, and so on until a unique id is generated.
            /// </para>
			/// </remarks>
            /// <returns>A new resource.</returns>
            /// <seealso cref="GetResource"/>
            /// <seealso cref="GetNewResourceID"/>
            /// <seealso cref="CreateResource"/>
            public virtual IResource GetNewResource(string id)
            {
                string newId = _model.FindResource(id) != null ? GetNewResourceID(_model, id) : id;

               	IResource resource = CreateResource(newId);
               	AddResource(id, resource);

                return resource;
            }

			/// <summary>
			/// Creates a new resource named name.
			/// </summary>
			/// <param name="id">The ID of the new resource.</param>
			/// <returns>A new resource.</returns>
			protected virtual IResource CreateResource(string id)
            {
                IResource resource = _model.NewResource();
                resource.ID = id;
                return resource;
            }

            /// <summary>
            /// Return a new ID for a resource when there is a conflict in names between
            /// the resource ID and an existing resource.
            /// </summary>
            /// <param name="model">The gantt model.</param>
            /// <param name="id">The id of the resource.</param>
            /// <returns>A new ID.</returns>
            protected virtual string GetNewResourceID(IGanttModel model, string id)
            {
                int n = 0;
                string result;
                do
                {
                    n++;
                    result = id + "(" + n.ToString() + ")";
                } while (model.FindResource(result) != null);
                return result;
            }

			internal void AddResource(IResource resource)
			{
				AddResource(resource.ID, resource);
			}
			
			internal void AddResource(string id, IResource resource)
			{
                _resourceIDs[id] = resource;
			}
			
			internal bool Contains(IResource resource)
			{
				return _resourceIDs.Contains(resource.ID);
			}

            /// <summary>
            /// Get the Activity object from its String ID
            /// </summary>
            /// <param name="id">The activity ID of the activity to get.</param>
            /// <returns>The activity whose ID is specified.</returns>
            public IActivity GetActivity(string id)
            {
                IActivity activity = _activityIDs[id] as IActivity;
                if (activity != null)
                    return activity;
                return _model.FindActivity(id);
            }

			/// <summary>
			/// Creates a new activity.
			/// </summary>
			/// <param name="id">The XML ID of the new activity.</param>
			/// <remarks>
			/// <para>
            /// This method is called each time an XML ID must be converted to a
            /// <see cref="ILOG.Views.Gantt.IActivity"/> object.  To create the new
            /// activity, this method calls <see cref="CreateActivity"/> and
            /// adds the activity to the table of activities already serialized.
            /// </para>
			/// <para>
            /// You should override this method if you override <see cref="CreateActivity"/>
            /// but not <see cref="DeserializeActivity"/> that calls it.
			/// </para>
            /// <para>
            /// This method checks that the specified id does not already exist.
            /// If it does, another id is generated by calling <see cref="GetNewActivityID"/> and checks
            /// that it does not already exist, and so on until a unique id is generated.
            /// </para>
			/// </remarks>
            /// <returns>A new activity.</returns>
            /// <seealso cref="GetActivity"/>
            /// <seealso cref="GetNewActivityID"/>
            /// <seealso cref="CreateActivity"/>
            public virtual IActivity GetNewActivity(string id)
            {
                string newId = _model.FindActivity(id) != null ? GetNewActivityID(_model, id) : id;
                
                IActivity activity = CreateActivity(newId);
                AddActivity(id, activity);
                
                return activity;
            }

			/// <summary>
			/// Creates a new activity named name.
			/// </summary>
			/// <param name="id">The ID of the new activity.</param>
			/// <returns>A new activity.</returns>
			protected virtual IActivity CreateActivity(string id)
            {
                IActivity activity = _model.NewActivity();
                activity.ID = id;
                return activity;
            }

            /// <summary>
            /// Return a new ID for an activity when there is a conflict in names between
            /// the activity ID and an existing activity.
            /// </summary>
            /// <param name="model">The gantt model.</param>
            /// <param name="id">The id of the activity.</param>
            /// <returns>A new ID.</returns>
            protected virtual string GetNewActivityID(IGanttModel model, string id)
            {
                int n = 0;
                string result;
                do
                {
                    n++;
                    result = id + "(" + n.ToString() + ")";
                } while (model.FindActivity(result) != null);
                return result;
            }

			internal void AddActivity(IActivity activity)
			{
				AddActivity(activity.ID, activity);
			}
			
			internal void AddActivity(string id, IActivity activity)
			{
                _activityIDs[id] = activity;
			}
			
			internal bool Contains(IActivity activity)
			{
				return _activityIDs.Contains(activity.ID);
			}

			/// <summary>
			/// Creates a new constraint.
			/// </summary>
			/// <param name="fromActivity">The first activity of the constraint.</param>
			/// <param name="toActivity">The second activity of the constraint.</param>
			/// <param name="type">The type of the constraint.</param>
			/// <remarks>
			/// <para>
            /// This method is called for each constraint to add to a model when
            /// deserializing. This method creates a new <see cref="IConstraint"/>
            /// object with the attributes and type specified.
			/// </para>
			/// </remarks>
			/// <returns>A new constraint.</returns>
			/// <seealso cref="DeserializeConstraint"/>
			public virtual IConstraint CreateConstraint(IActivity fromActivity, IActivity toActivity, ConstraintType type)
            {
                return _model.NewConstraint(fromActivity, toActivity, type);
            }

			/// <summary>
			/// Creates a new reservation.
			/// </summary>
			/// <param name="activity">The activity of the reservation.</param>
			/// <param name="resource">The resource of the reservation.</param>
			/// <remarks>
			/// <para>
            /// This method is called for each reservation to add to a model when
            /// deserializing. This method creates a new <see cref="IReservation"/>
            /// object with the attributes and specified.
			/// </para>
			/// </remarks>
			/// <returns>A new reservation.</returns>
			/// <seealso cref="DeserializeReservation"/>
			public virtual IReservation CreateReservation(IActivity activity, IResource resource)
            {
                return _model.NewReservation(activity, resource);
            }
            
            private void InvalidateSerializableProperties(Type type)
            {
            	_serializableProperties.Remove(type);            
            }
            
            private Hashtable GetSerializableProperties(object instance)
            {
            	Hashtable table = _serializableProperties[instance.GetType()] as Hashtable;

				if (table == null)
				{
					PropertyDescriptorCollection props = GanttDescriptor.GetSerializableProperties(instance);
					table = new Hashtable();
					HashSet baseAttrs = GetExcludedProperties(instance);
					foreach (PropertyDescriptor prop in props)
					{
						if (!prop.IsReadOnly)
						{
							if (baseAttrs == null || !baseAttrs.Contains(prop.Name))
							{
								XmlAttributeAttribute at = (XmlAttributeAttribute) prop.Attributes[typeof(XmlAttributeAttribute)];
								string name = (at != null) ? at.AttributeName : prop.Name;
								table[name] = prop;
							}
						}
					}
					_serializableProperties[instance.GetType()] = table;
				}
				return table;
			}

            internal void SerializeXmlProperties(XmlElement element, object instance, GanttModelXmlSerializer serializer)
            {
				Hashtable serializableProperties = GetSerializableProperties(instance);
				foreach (DictionaryEntry entry in serializableProperties)
				{
					string name = entry.Key as string;
					PropertyDescriptor pd = entry.Value as PropertyDescriptor;
					
					if (!pd.ShouldSerializeValue(instance))
						continue;

					string val = ConvertToString(instance, pd);
					if (val != null)
					{
						XmlElement prop = element.OwnerDocument.CreateElement("property");
						prop.SetAttribute("name", name);
						prop.InnerText = val;
						element.AppendChild(prop);

						if (serializer != null)
						{
							Args.SetValues(prop, instance, this);
							serializer.OnXmlElementSerialized(Args);
						}
					}
				}
			}

			internal bool DeserializeXmlProperty(XmlElement element, object instance)
			{
				XmlAttribute nameAttr = element.Attributes["name"];
				if (nameAttr != null)
				{
					Hashtable serializableProperties = GetSerializableProperties(instance);
					PropertyDescriptor pd = serializableProperties[nameAttr.InnerText] as PropertyDescriptor;
					
					if (pd != null)
					{
						object value = ConvertFromString(element.InnerText, instance, pd);
						if (value != null)
						{
							pd.SetValue(instance, value);
							return true;
						}
					}
				}
				return false;
			}

			private object CreateFakeObject(Type type)
			{
				if (type.IsAssignableFrom(typeof(IActivity))) 
					return CreateActivity(null);
				if (type.IsAssignableFrom(typeof(IResource))) 
					return CreateResource(null);
				if (type.IsAssignableFrom(typeof(IConstraint)))
				{
					IActivity pred = CreateActivity(null);
					IActivity succ = CreateActivity(null);
					return CreateConstraint(pred, succ, ConstraintType.EndToStart);
				}
				if (type.IsAssignableFrom(typeof(IReservation)))
				{
					IActivity activity = CreateActivity(null);
					IResource resource = CreateResource(null);
					return CreateReservation(activity, resource);
				}
				return null;
			}

			internal void SerializeXmlPropertyDescriptors(XmlElement element, object instance)
			{
				Hashtable serializableProperties = GetSerializableProperties(instance);
				
				foreach(DictionaryEntry entry in serializableProperties)
				{
					string name = entry.Key as string;
					PropertyDescriptor pd = entry.Value as PropertyDescriptor;
					
					XmlElement prop = element.OwnerDocument.CreateElement("property");
					prop.SetAttribute("name", name);
					prop.SetAttribute("type", ConvertToXmlType(pd.PropertyType));
					
					object defaultValue;
					if (pd is CustomPropertyDescriptor)
						defaultValue = ((CustomPropertyDescriptor) pd).DefaultValue;
					else
					{
						DefaultValueAttribute dva = (DefaultValueAttribute) 
							pd.Attributes[typeof(System.ComponentModel.DefaultValueAttribute)];
						defaultValue = (dva != null) ? dva.Value : null;
					}
					if (defaultValue != null)
					{
						string val = ConvertToString(instance, defaultValue, pd);
						if (val != null)
							prop.SetAttribute("defaultValue", val);
					}
						
					element.AppendChild(prop);
				}
			}

			internal void SerializeXmlPropertyDescriptors(XmlElement element, Type type)
			{
				object instance = CreateFakeObject(type);
				
				if (instance == null)
					return;
				
				SerializeXmlPropertyDescriptors(element, instance);
			}

			private CustomPropertyDescriptorCollection GetCustomPropertyDescriptorCollection(Type type)
			{
				BaseGanttModel model = GanttModel as BaseGanttModel;
				if (model == null) return null;
				if (typeof(IActivity).IsAssignableFrom(type)) return model.CustomActivityProperties;
				if (typeof(IResource).IsAssignableFrom(type)) return model.CustomResourceProperties;
				if (typeof(IConstraint).IsAssignableFrom(type)) return model.CustomConstraintProperties;
				if (typeof(IReservation).IsAssignableFrom(type)) return model.CustomReservationProperties;
				
				return null;
			}
			
			private object GetDefaultValueForType(Type type)
			{
				if (type == typeof(string))
					return String.Empty;
				else if (type.IsClass)
				{
					ConstructorInfo ci = type.GetConstructor(Type.EmptyTypes);
					if (ci != null)
						return ci.Invoke(null);
					else
						throw new Exception("Cannot create default value for type " + type.Name);
				}
				else if (type.IsEnum)
				{
					Array values = Enum.GetValues(type);
					if (values.Length > 0)
						return values.GetValue(0);
					else
						throw new Exception("Cannot create default value for type " + type.Name);
				}
				else if (type.IsValueType)
				{
                    if (type == typeof(bool)) 
						return true;
                    else if (type == typeof(byte)) 
						return (byte)0;
                    else if (type == typeof(char)) 
						return 'a';
                    else if (type == typeof(DateTime)) 
						return DateTime.Today;
                    else if (type == typeof(decimal)) 
						return new Decimal(0);
                    else if (type == typeof(double)) 
						return (double)0;
                    else if (type == typeof(Color)) 
						return Color.White;
                    else if (type == typeof(short)) 
						return (short)0;
                    else if (type == typeof(int)) 
						return (int)0;
                    else if (type == typeof(long)) 
						return (long)0;
                    else if (type == typeof(float)) 
						return (float)0;
						else if (type == typeof(TimeSpan)) 
						return TimeSpan.FromDays(0);
					else
                         throw new Exception("Cannot create default value for type " + type.Name);
				}
				else 
					throw new Exception("Cannot create default value for type " + type.Name);
			}

			internal void DeserializeXmlPropertyDescriptors(XmlElement element, Type type)
			{
				object instance = CreateFakeObject(type);
				
				if (instance == null)
					return;
				
				DeserializeXmlPropertyDescriptors(element, instance);
			}
			
			internal void DeserializeXmlPropertyDescriptors(XmlElement element, object instance)
			{
				Hashtable serializableProperties = GetSerializableProperties(instance);
				
				foreach (XmlNode node in element.ChildNodes)
				{
					XmlElement prop = node as XmlElement;
					if (prop != null && prop.Name == "property")
					{
						XmlAttribute nameAttr = prop.Attributes["name"];
						if (nameAttr == null)
							throw new XmlException("Missing name attribute in a property description section.", null);
							
						XmlAttribute typeAttr = prop.Attributes["type"];
						if (typeAttr == null)
							throw new XmlException("Missing type attribute in a property description section.", null);

						Type type = ConvertFromXmlType(typeAttr.InnerText);
						if (type == null)
							throw new XmlException("Unknown type in a property description section : " + typeAttr.InnerText, null);

						string name = nameAttr.InnerText;
						PropertyDescriptor pd = serializableProperties[name] as PropertyDescriptor;
						if (pd != null)
						{
							if (pd.PropertyType != type)
								throw new InvalidCastException("Mismatch between the XML type of a property section and a property descriptor.");
						}
						else
						{
							CustomPropertyDescriptorCollection pdc = GetCustomPropertyDescriptorCollection(instance.GetType());
							if (pdc != null)
							{
								XmlAttribute defVal = prop.Attributes["defaultValue"];
								object defaultValue = (defVal == null) ? GetDefaultValueForType(type) : ConvertFromString(defVal.InnerText, type);

								pdc.Add(name, type, defaultValue);
								InvalidateSerializableProperties(instance.GetType());
							}
						}
					}
				}
			}

			private string ConvertToXmlType(Type type)
			{
				switch (type.FullName)
				{
					case "System.Uri": return "anyURI";
					case "System.Byte[]": return "hexBinary";
					case "System.Boolean": return "Boolean";
					case "System.SByte": return "Byte";
					case "System.DateTime": return "dateTime";
					case "System.Decimal": return "decimal";
					case "System.Double": return "Double";
					case "System.TimeSpan": return "duration";
					case "System.String[]": return "ENTITIES";
					case "System.String": return "string";
					case "System.Single": return "Float";
					case "System.Int32": return "int";
					case "System.Int64": return "long";
					case "System.Xml.XmlQualifiedName": return "QName";
					case "System.Int16": return "short";
					case "System.Byte": return "unsignedByte";
					case "System.UInt16": return "unsignedShort";
					case "System.UInt32": return "unsignedInt";
					case "System.UInt64": return "unsignedLong";
					default: return type.AssemblyQualifiedName;
				}
			}

			private Type ConvertFromXmlType(string type)
			{
				switch (type)
				{
					case "anyURI": return typeof(System.Uri);
					case "hexBinary": return typeof(System.Byte[]);
					case "base64Binary": return typeof(System.Byte[]);
					case "Boolean": return typeof(System.Boolean);
					case "Byte": return typeof(System.SByte);
					case "gMonthDay": return typeof(System.DateTime);
					case "gDay": return typeof(System.DateTime);
					case "gYear": return typeof(System.DateTime);
					case "gYearMonth": return typeof(System.DateTime);
					case "dateTime": return typeof(System.DateTime);
					case "time": return typeof(System.DateTime);
					case "timePeriod": return typeof(System.DateTime);
					case "month": return typeof(System.DateTime);
					case "Date": return typeof(System.DateTime);
					case "integer": return typeof(System.Decimal);
					case "negativeInteger": return typeof(System.Decimal);
					case "nonNegativeInteger": return typeof(System.Decimal);
					case "nonPositiveInteger": return typeof(System.Decimal);
					case "positiveInteger": return typeof(System.Decimal);
					case "decimal": return typeof(System.Decimal);
					case "Double": return typeof(System.Double);
					case "duration": return typeof(System.TimeSpan);
					case "IDREFS": return typeof(System.String[]);
					case "NMTOKENS": return typeof(System.String[]);
					case "ENTITIES": return typeof(System.String[]);
					case "ID": return typeof(System.String);
					case "IDREF": return typeof(System.String);
					case "language": return typeof(System.String);
					case "Name": return typeof(System.String);
					case "NCName": return typeof(System.String);
					case "string": return typeof(System.String);
					case "NMTOKEN": return typeof(System.String);
					case "token": return typeof(System.String);
					case "normalizedString": return typeof(System.String);
					case "NOTATION": return typeof(System.String);
					case "ENTITY": return typeof(System.String);
					case "Float": return typeof(System.Single);
					case "int": return typeof(System.Int32);
					case "long": return typeof(System.Int64);
					case "QName": return typeof(System.Xml.XmlQualifiedName);
					case "short": return typeof(System.Int16);
					case "unsignedByte": return typeof(System.Byte);
					case "unsignedInt": return typeof(System.UInt32);
					case "unsignedLong": return typeof(System.UInt64);
					case "unsignedShort": return typeof(System.UInt16);
					default: return System.Type.GetType(type, false);
				}
			}

			internal object ConvertFromString(string value, object instance, PropertyDescriptor pd)
			{
				object o = ConvertFromString(value, pd.PropertyType);
				if (o != null) return o;

				System.ComponentModel.TypeConverter converter = pd.Converter;
				if (converter != null)
				{
					if (_converterContext == null)
						_converterContext = new InternalDescriptorContext(instance, pd);
					else
						_converterContext.SetValues(instance, pd);
					try
					{
						if (converter.CanConvertFrom(_converterContext, typeof(string)))
							o = converter.ConvertFromString(_converterContext, CultureInfo.InvariantCulture, value);
					}
					finally
					{
						_converterContext.ResetValues();
					}
				}
				return o;
			}

			internal object ConvertFromString(string value, Type type)
			{
				if (type == typeof(string))
					return value;
				if (type == typeof(ConstraintType))
				{
					if (value == "End-End") return ConstraintType.EndToEnd;
					if (value == "End-Start") return ConstraintType.EndToStart;
					if (value == "Start-End") return ConstraintType.StartToEnd;
					return ConstraintType.StartToStart;
				}
				if (type == typeof(Guid))
					return XmlConvert.ToGuid(value);
				if (type == typeof(DateTime))
					return XmlConvert.ToDateTime(value, this.DateFormat);
				if (type == typeof(TimeSpan))
					return XmlConvert.ToTimeSpan(value);
				if (type == typeof(double))
					return XmlConvert.ToDouble(value);
				if (type == typeof(float))
					return (float) XmlConvert.ToDouble(value);
				if (type == typeof(ulong))
					return XmlConvert.ToUInt64(value);
				if (type == typeof(uint))
					return XmlConvert.ToUInt32(value);
				if (type == typeof(ushort))
					return XmlConvert.ToUInt16(value);
				if (type == typeof(byte))
					return XmlConvert.ToByte(value);
				if (type == typeof(long))
					return XmlConvert.ToInt64(value);
				if (type == typeof(int))
					return XmlConvert.ToInt32(value);
				if (type == typeof(short))
					return XmlConvert.ToInt16(value);
				if (type == typeof(sbyte))
					return XmlConvert.ToSByte(value);
				if (type == typeof(decimal))
					return XmlConvert.ToDecimal(value);
				if (type == typeof(char))
					return XmlConvert.ToChar(value);
				if (type == typeof(bool))
					return XmlConvert.ToBoolean(value);
				return null;
			}

			internal string ConvertToString(object instance, PropertyDescriptor pd)
			{
				object value = pd.GetValue(instance);
				return ConvertToString(instance, value, pd);
			}
			
			internal string ConvertToString(object instance, object value, PropertyDescriptor pd)
			{
				string o = ConvertToString(value);
				if (o != null) return o;
				
				System.ComponentModel.TypeConverter converter = pd.Converter;
				if (converter != null)
				{
					if (_converterContext == null)
						_converterContext = new InternalDescriptorContext(instance, pd);
					else
						_converterContext.SetValues(instance, pd);
					try
					{
						if (converter.CanConvertTo(_converterContext, typeof(string)))
							o = converter.ConvertToString(_converterContext, CultureInfo.InvariantCulture, value);
					}
					finally
					{
						_converterContext.ResetValues();
					}
				}
				return (o != null || value == null) ? o : value.ToString();
			}

			internal string ConvertToString(object instance)
			{
				if (instance is string) return (string) instance;
				else if (instance is ConstraintType)
				{
					switch ((ConstraintType)instance)
					{
						case ConstraintType.EndToEnd: return "End-End";
						case ConstraintType.EndToStart: return "End-Start";
						case ConstraintType.StartToEnd: return "Start-End";
						default: return "Start-Start";
					}
				}
				else if (instance is Guid) return XmlConvert.ToString((Guid)instance);
				else if (instance is DateTime) return XmlConvert.ToString((DateTime)instance, this.DateFormat);
				else if (instance is TimeSpan) return XmlConvert.ToString((TimeSpan)instance);
				else if (instance is double) return XmlConvert.ToString((double)instance);
				else if (instance is float) return XmlConvert.ToString((float)instance);
				else if (instance is ulong) return XmlConvert.ToString((ulong)instance);
				else if (instance is uint) return XmlConvert.ToString((uint)instance);
				else if (instance is ushort) return XmlConvert.ToString((ushort)instance);
				else if (instance is byte) return XmlConvert.ToString((byte)instance);
				else if (instance is long) return XmlConvert.ToString((long)instance);
				else if (instance is int) return XmlConvert.ToString((int)instance);
				else if (instance is short) return XmlConvert.ToString((short)instance);
				else if (instance is sbyte) return XmlConvert.ToString((sbyte)instance);
				else if (instance is decimal) return XmlConvert.ToString((decimal)instance);
				else if (instance is char) return XmlConvert.ToString((char)instance);
				else if (instance is bool) return XmlConvert.ToString((bool)instance);
				return null;
			}

			internal class InternalDescriptorContext : System.ComponentModel.ITypeDescriptorContext
			{
				private object _instance;
				private System.ComponentModel.PropertyDescriptor _pd;
				
				public InternalDescriptorContext()
				{
				}

				public InternalDescriptorContext(object instance, System.ComponentModel.PropertyDescriptor pd)
				{
					_instance = instance;
					_pd = pd;
				}

				public void ResetValues()
				{
					_instance = null;
					_pd = null;
				}

				public void SetValues(object instance, System.ComponentModel.PropertyDescriptor pd)
				{
					_instance = instance;
					_pd = pd;
				}

				public void OnComponentChanged()
				{
				}

				public System.ComponentModel.IContainer Container
				{
					get
					{
						return null;
					}
				}

				public bool OnComponentChanging()
				{
					return false;
				}

				public object Instance
				{
					get
					{
						return _instance;
					}
				}

				public System.ComponentModel.PropertyDescriptor PropertyDescriptor
				{
					get
					{
						return _pd;
					}
				}

				public object GetService(System.Type serviceType)
				{
					return null;
				}
			}
		}

		internal class SDXLResolver : System.Xml.XmlUrlResolver
		{
			public static readonly string DTDPublicId = "-/ILOG/JViews/SDXL";
			public static readonly string DTD = "sdxl.dtd";
			public static readonly string SCHEMA = "sdxl.xsd";
			
			public static readonly SDXLResolver Instance = new SDXLResolver();
			
			public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
			{
				if (absoluteUri.AbsoluteUri.IndexOf(DTDPublicId) != -1)
				{
					Assembly assembly = Assembly.GetAssembly(typeof(SDXLResolver));
					Stream stream = assembly.GetManifestResourceStream(typeof(SDXLResolver).Namespace + "." + DTD);
					return stream;
				}
                else if (absoluteUri.AbsoluteUri.EndsWith(SCHEMA))
				{
					Assembly assembly = Assembly.GetAssembly(typeof(SDXLResolver));
					Stream stream = assembly.GetManifestResourceStream(typeof(SDXLResolver).Namespace + "." + SCHEMA);
					return stream;
				}
				return new MemoryStream();
			}
		}
	}
}
