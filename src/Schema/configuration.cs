/*
 * Holds a health monitor's configuration as six ADO.NET tables: three parent tables (domain,
 * plugin, reportsink) and three child tables of name/value settings. Each parent carries name and
 * schema as XML attributes plus a hidden auto-incremented integer key; each child row copies that
 * key and is tied to its parent by a nested relation, so settings are written as child elements of
 * their owner. Every table type caches its columns in fields, and every row type reads and writes
 * through those cached columns. InitVars must therefore re-bind the fields after any path that
 * builds tables other than through InitClass: deserialization, XML reading, cloning and table or
 * relation removal.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace DraveTec.SystemHealthMonitor.Schema
{
    /// <summary>
    /// Root data set. The parameterless constructor builds the whole schema itself, while the
    /// serialization constructor and ReadXmlSerializable rebuild it from incoming schema or XML and
    /// then re-bind the cached fields. InitClass sets EnforceConstraints to false, so the unique
    /// and foreign key constraints declared here are not checked until a caller turns enforcement
    /// on.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [ToolboxItem(true)]
    public class configuration : DataSet
    {
        /// <summary>
        /// Cached typed tables. InitVars looks them up by table name, so a table missing from the
        /// data set leaves its field null and its public property then returns null.
        /// </summary>
        private domainDataTable tabledomain;
        private domainpropDataTable tabledomainprop;
        private pluginDataTable tableplugin;
        private pluginpropDataTable tablepluginprop;
        private reportsinkDataTable tablereportsink;
        private reportsinkpropDataTable tablereportsinkprop;
        /// <summary>
        /// Cached relations, found by name in InitVars. The row types look up the same names
        /// through ChildRelations and ParentRelations, so renaming a relation means changing every
        /// matching string literal.
        /// </summary>
        private DataRelation relationdomain_domainprop;
        private DataRelation relationplugin_pluginprop;
        private DataRelation relationreportsink_reportsinkprop;

        /// <summary>
        /// Builds the empty schema first, then listens for removals from both collections. A
        /// removed table or relation is then never left reachable through a cached field.
        /// </summary>
        public configuration()
        {
            this.InitClass();
            // One handler serves both collections; SchemaChanged ignores additions and refreshes
            // the fields only on removal.
            CollectionChangeEventHandler schemaChangedHandler = new CollectionChangeEventHandler(this.SchemaChanged);
            this.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }

        /// <summary>
        /// Deserialization path for binary or remoting formatters. The schema arrives as an XML
        /// string under the key "XmlSchema". The typed tables are recreated from it, and
        /// GetSerializationData then loads the rows into them.
        /// </summary>
        protected configuration(SerializationInfo info, StreamingContext context)
        {
            string strSchema = (string)info.GetValue("XmlSchema", typeof(string));
            if (strSchema != null)
            {
                // The schema is parsed into a plain DataSet first, so that each known table can be
                // wrapped in its typed class before any data is loaded.
                DataSet ds = new DataSet();
                XmlTextReader schemaReader = new XmlTextReader(new StringReader(strSchema));
                // With a null resolver, the reader does not fetch external resources that the
                // schema text refers to.
                schemaReader.XmlResolver = null;
                ds.ReadXmlSchema(schemaReader);
                // A typed table is added only when the incoming schema has a table of that name;
                // otherwise the matching property is null after InitVars. The copy constructors
                // take over table settings but create no columns.
                if (ds.Tables["domain"] != null)
                {
                    this.Tables.Add(new domainDataTable(ds.Tables["domain"]));
                }
                if (ds.Tables["domainprop"] != null)
                {
                    this.Tables.Add(new domainpropDataTable(ds.Tables["domainprop"]));
                }
                if (ds.Tables["plugin"] != null)
                {
                    this.Tables.Add(new pluginDataTable(ds.Tables["plugin"]));
                }
                if (ds.Tables["pluginprop"] != null)
                {
                    this.Tables.Add(new pluginpropDataTable(ds.Tables["pluginprop"]));
                }
                if (ds.Tables["reportsink"] != null)
                {
                    this.Tables.Add(new reportsinkDataTable(ds.Tables["reportsink"]));
                }
                if (ds.Tables["reportsinkprop"] != null)
                {
                    this.Tables.Add(new reportsinkpropDataTable(ds.Tables["reportsinkprop"]));
                }
                // Data set settings come from the incoming schema rather than from InitClass, so a
                // stream written with another namespace or locale keeps those values.
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                // Merge with MissingSchemaAction.Add supplies the columns, constraints and
                // relations that the typed copy constructors did not create. InitVars must follow,
                // because the column and relation fields are still null until then.
                this.Merge(ds, false, MissingSchemaAction.Add);
                this.InitVars();
            }
            else
            {
                // The stream carried no schema, so this falls back to the built-in schema, as the
                // parameterless constructor does.
                this.InitClass();
            }
            // Runs only after the schema is in place, because row data can only be loaded into
            // tables that already exist.
            this.GetSerializationData(info, context);
            // Subscribed last, so the table additions above do not reach SchemaChanged while the
            // schema is still being rebuilt.
            CollectionChangeEventHandler schemaChangedHandler = new CollectionChangeEventHandler(this.SchemaChanged);
            this.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }

        /// <summary>
        /// Typed access to the domain parent table. It is hidden from property grids, and designers
        /// serialize its content rather than the reference.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public domainDataTable domain
        {
            get { return this.tabledomain; }
        }

        /// <summary>
        /// Typed access to the per-domain settings table. It is null only if a loading path found
        /// no table named domainprop.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public domainpropDataTable domainprop
        {
            get { return this.tabledomainprop; }
        }

        /// <summary>
        /// Typed access to the plugin parent table. It is cached by InitClass or InitVars, never
        /// looked up on each call.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public pluginDataTable plugin
        {
            get { return this.tableplugin; }
        }

        /// <summary>
        /// Typed access to the per-plugin settings table, whose rows link to plugin rows through
        /// plugin_Id.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public pluginpropDataTable pluginprop
        {
            get { return this.tablepluginprop; }
        }

        /// <summary>
        /// Typed access to the reportsink parent table.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public reportsinkDataTable reportsink
        {
            get { return this.tablereportsink; }
        }

        /// <summary>
        /// Typed access to the per-reportsink settings table, whose rows link to reportsink rows
        /// through reportsink_Id.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public reportsinkpropDataTable reportsinkprop
        {
            get { return this.tablereportsinkprop; }
        }

        /// <summary>
        /// Copies the schema without rows. The base copy rebuilds the tables inside the new
        /// instance, so the copy's cached table and relation fields are looked up again by InitVars
        /// to point at its own tables.
        /// </summary>
        public override DataSet Clone()
        {
            configuration cln = (configuration)base.Clone();
            cln.InitVars();
            return cln;
        }

        /// <summary>
        /// Returning false tells designer serialization not to persist the Tables collection
        /// separately, because the typed class creates its tables itself.
        /// </summary>
        protected override bool ShouldSerializeTables()
        {
            return false;
        }

        /// <summary>
        /// Returning false works the same way for Relations, which InitClass also recreates.
        /// </summary>
        protected override bool ShouldSerializeRelations()
        {
            return false;
        }

        /// <summary>
        /// IXmlSerializable read path. Reset drops the built-in schema and rows, and the incoming
        /// XML is read into a plain DataSet. The known tables are then recreated as typed tables
        /// before the data is merged in.
        /// </summary>
        protected override void ReadXmlSerializable(XmlReader reader)
        {
            // Without Reset, the tables from InitClass would still be present, and adding typed
            // tables of the same names would throw DuplicateNameException.
            this.Reset();
            // ReadXml uses an inline schema when the XML has one and otherwise infers tables from
            // the elements, so the resulting table names follow the element names.
            DataSet ds = new DataSet();
            ds.ReadXml(reader);
            // Tables the XML lacks are skipped, and their properties stay null after InitVars;
            // tables with other names are carried over as plain DataTables by the Merge below.
            if (ds.Tables["domain"] != null)
            {
                this.Tables.Add(new domainDataTable(ds.Tables["domain"]));
            }
            if (ds.Tables["domainprop"] != null)
            {
                this.Tables.Add(new domainpropDataTable(ds.Tables["domainprop"]));
            }
            if (ds.Tables["plugin"] != null)
            {
                this.Tables.Add(new pluginDataTable(ds.Tables["plugin"]));
            }
            if (ds.Tables["pluginprop"] != null)
            {
                this.Tables.Add(new pluginpropDataTable(ds.Tables["pluginprop"]));
            }
            if (ds.Tables["reportsink"] != null)
            {
                this.Tables.Add(new reportsinkDataTable(ds.Tables["reportsink"]));
            }
            if (ds.Tables["reportsinkprop"] != null)
            {
                this.Tables.Add(new reportsinkpropDataTable(ds.Tables["reportsinkprop"]));
            }
            // Settings follow what was read rather than the defaults of InitClass, which Reset has
            // cleared.
            this.DataSetName = ds.DataSetName;
            this.Prefix = ds.Prefix;
            this.Namespace = ds.Namespace;
            this.Locale = ds.Locale;
            this.CaseSensitive = ds.CaseSensitive;
            this.EnforceConstraints = ds.EnforceConstraints;
            // Merge supplies the columns, relations and rows; InitVars then binds the typed
            // fields, which the rows depend on when their properties are read.
            this.Merge(ds, false, MissingSchemaAction.Add);
            this.InitVars();
        }

        /// <summary>
        /// Produces the XmlSchema used for XML serialization by writing this data set's own schema
        /// into memory and parsing it back.
        /// </summary>
        protected override XmlSchema GetSchemaSerializable()
        {
            MemoryStream stream = new MemoryStream();
            // With a null encoding, the writer falls back to its default encoding.
            this.WriteXmlSchema(new XmlTextWriter(stream, null));
            // Rewinding is required: after writing, the stream sits at its end and XmlSchema.Read
            // would find no content.
            stream.Position = 0;
            // Because no validation handler is given, schema errors surface as exceptions instead
            // of being reported through a callback.
            return XmlSchema.Read(new XmlTextReader(stream), null);
        }

        /// <summary>
        /// Re-binds every cached table, column and relation reference by name after the collections
        /// have been rebuilt. A lookup that misses gives null, and the column cache of a missing
        /// table is skipped.
        /// </summary>
        internal void InitVars()
        {
            // The cast holds only when the table was added as a domainDataTable; a plain DataTable
            // of that name would throw InvalidCastException here.
            this.tabledomain = (domainDataTable)this.Tables["domain"];
            if (this.tabledomain != null)
            {
                // The table's own column cache has to be refreshed as well, because its columns
                // may have come from Merge rather than from its InitClass.
                this.tabledomain.InitVars();
            }
            this.tabledomainprop = (domainpropDataTable)this.Tables["domainprop"];
            if (this.tabledomainprop != null)
            {
                this.tabledomainprop.InitVars();
            }
            // Same lookup for the plugin table; the order of the six blocks does not matter, since
            // each reads only its own name.
            this.tableplugin = (pluginDataTable)this.Tables["plugin"];
            if (this.tableplugin != null)
            {
                this.tableplugin.InitVars();
            }
            this.tablepluginprop = (pluginpropDataTable)this.Tables["pluginprop"];
            if (this.tablepluginprop != null)
            {
                this.tablepluginprop.InitVars();
            }
            // Same lookup for the reportsink table and its column cache.
            this.tablereportsink = (reportsinkDataTable)this.Tables["reportsink"];
            if (this.tablereportsink != null)
            {
                this.tablereportsink.InitVars();
            }
            this.tablereportsinkprop = (reportsinkpropDataTable)this.Tables["reportsinkprop"];
            if (this.tablereportsinkprop != null)
            {
                this.tablereportsinkprop.InitVars();
            }
            // The relation indexer returns null for a missing name rather than throwing, so a data
            // set read without relations leaves these fields null.
            this.relationdomain_domainprop = this.Relations["domain_domainprop"];
            this.relationplugin_pluginprop = this.Relations["plugin_pluginprop"];
            this.relationreportsink_reportsinkprop = this.Relations["reportsink_reportsinkprop"];
        }

        /// <summary>
        /// Builds the default schema: six tables, one foreign key constraint for each parent/child
        /// pair and one nested relation for each pair. The relations are created with
        /// createConstraints false, because their foreign keys are added explicitly just before
        /// them, so each pair ends up with exactly one constraint.
        /// </summary>
        private void InitClass()
        {
            this.DataSetName = "configuration";
            this.Prefix = "";
            // The namespace qualifies the elements that WriteXml produces for this data set.
            this.Namespace = "http://www.drararex.com/2004/systemhealthmonitor/configuration";
            // A fixed en-US locale makes string sorting and comparison independent of the culture
            // of the machine that loads the configuration.
            this.Locale = new CultureInfo("en-US");
            // String comparisons in filters and sorts ignore case for every table that does not
            // override this.
            this.CaseSensitive = false;
            // With enforcement off, the constraints below are part of the schema but are not
            // checked while rows are added; for example, a setting row can be loaded before its
            // parent.
            this.EnforceConstraints = false;
            // All six tables must belong to this data set before the constraints and relations
            // below are created across them.
            this.tabledomain = new domainDataTable();
            this.Tables.Add(this.tabledomain);
            this.tabledomainprop = new domainpropDataTable();
            this.Tables.Add(this.tabledomainprop);
            this.tableplugin = new pluginDataTable();
            this.Tables.Add(this.tableplugin);
            this.tablepluginprop = new pluginpropDataTable();
            this.Tables.Add(this.tablepluginprop);
            this.tablereportsink = new reportsinkDataTable();
            this.Tables.Add(this.tablereportsink);
            this.tablereportsinkprop = new reportsinkpropDataTable();
            this.Tables.Add(this.tablereportsinkprop);

            ForeignKeyConstraint fkc;
            // Links the parent's domain_Id to the child's domain_Id. Example: a domain row with id
            // 3 owns every domainprop row whose domain_Id is 3.
            fkc = new ForeignKeyConstraint("domain_domainprop",
                new DataColumn[] { this.tabledomain.domain_IdColumn },
                new DataColumn[] { this.tabledomainprop.domain_IdColumn });
            // A foreign key constraint belongs in the child table's Constraints collection; adding
            // it to the parent table is rejected.
            this.tabledomainprop.Constraints.Add(fkc);
            // AcceptRejectRule.None keeps accepting or rejecting changes on a domain from carrying
            // over to its settings. The cascade rules delete or renumber a domain's settings when
            // the domain is deleted or its id changes.
            fkc.AcceptRejectRule = AcceptRejectRule.None;
            fkc.DeleteRule = Rule.Cascade;
            fkc.UpdateRule = Rule.Cascade;

            // The same pattern for plugins: each pluginprop row's plugin_Id must match the
            // plugin_Id of an existing plugin row while constraints are enforced.
            fkc = new ForeignKeyConstraint("plugin_pluginprop",
                new DataColumn[] { this.tableplugin.plugin_IdColumn },
                new DataColumn[] { this.tablepluginprop.plugin_IdColumn });
            // As with the domain pair, the constraint is registered on the settings table, the
            // child side.
            this.tablepluginprop.Constraints.Add(fkc);
            fkc.AcceptRejectRule = AcceptRejectRule.None;
            fkc.DeleteRule = Rule.Cascade;
            fkc.UpdateRule = Rule.Cascade;

            // The same pattern for report sinks and their settings, keyed on reportsink_Id.
            fkc = new ForeignKeyConstraint("reportsink_reportsinkprop",
                new DataColumn[] { this.tablereportsink.reportsink_IdColumn },
                new DataColumn[] { this.tablereportsinkprop.reportsink_IdColumn });
            // The rules set below mirror the other two pairs, so all three kinds of settings
            // behave alike on delete, update, accept and reject.
            this.tablereportsinkprop.Constraints.Add(fkc);
            fkc.AcceptRejectRule = AcceptRejectRule.None;
            fkc.DeleteRule = Rule.Cascade;
            fkc.UpdateRule = Rule.Cascade;

            // Nested set to true writes each domainprop element inside its domain element. When
            // XML is read, the hidden domain_Id values are filled from that nesting, because they
            // never appear in the XML.
            this.relationdomain_domainprop = new DataRelation("domain_domainprop",
                new DataColumn[] { this.tabledomain.domain_IdColumn },
                new DataColumn[] { this.tabledomainprop.domain_IdColumn }, false);
            this.relationdomain_domainprop.Nested = true;
            this.Relations.Add(this.relationdomain_domainprop);

            // The plugin settings are nested the same way, under their plugin element.
            this.relationplugin_pluginprop = new DataRelation("plugin_pluginprop",
                new DataColumn[] { this.tableplugin.plugin_IdColumn },
                new DataColumn[] { this.tablepluginprop.plugin_IdColumn }, false);
            this.relationplugin_pluginprop.Nested = true;
            this.Relations.Add(this.relationplugin_pluginprop);

            // The report sink settings are nested under their reportsink element; the relation
            // name must stay equal to the strings used by reportsinkRow and reportsinkpropRow.
            this.relationreportsink_reportsinkprop = new DataRelation("reportsink_reportsinkprop",
                new DataColumn[] { this.tablereportsink.reportsink_IdColumn },
                new DataColumn[] { this.tablereportsinkprop.reportsink_IdColumn }, false);
            this.relationreportsink_reportsinkprop.Nested = true;
            this.Relations.Add(this.relationreportsink_reportsinkprop);
        }

        /// <summary>
        /// Designer hook found by naming convention for the domain property. Returning false stops
        /// designers from persisting it, since the constructor recreates the table.
        /// </summary>
        private bool ShouldSerializedomain()
        {
            return false;
        }

        /// <summary>
        /// The same designer hook for the domainprop property.
        /// </summary>
        private bool ShouldSerializedomainprop()
        {
            return false;
        }

        /// <summary>
        /// The same designer hook for the plugin property.
        /// </summary>
        private bool ShouldSerializeplugin()
        {
            return false;
        }

        /// <summary>
        /// The same designer hook for the pluginprop property.
        /// </summary>
        private bool ShouldSerializepluginprop()
        {
            return false;
        }

        /// <summary>
        /// The same designer hook for the reportsink property.
        /// </summary>
        private bool ShouldSerializereportsink()
        {
            return false;
        }

        /// <summary>
        /// The same designer hook for the reportsinkprop property.
        /// </summary>
        private bool ShouldSerializereportsinkprop()
        {
            return false;
        }

        /// <summary>
        /// Only removals matter, because a removed table or relation would otherwise stay reachable
        /// through its cached field. Additions are ignored because the paths that add tables call
        /// InitVars themselves.
        /// </summary>
        private void SchemaChanged(object sender, CollectionChangeEventArgs e)
        {
            if (e.Action == CollectionChangeAction.Remove)
            {
                this.InitVars();
            }
        }

        /// <summary>
        /// Handler signature for the typed domain events; the argument carries the row already cast
        /// to domainRow.
        /// </summary>
        public delegate void domainRowChangeEventHandler(object sender, domainRowChangeEvent e);

        /// <summary>
        /// Handler signature for the typed domainprop events.
        /// </summary>
        public delegate void domainpropRowChangeEventHandler(object sender, domainpropRowChangeEvent e);

        /// <summary>
        /// Handler signature for the typed plugin events.
        /// </summary>
        public delegate void pluginRowChangeEventHandler(object sender, pluginRowChangeEvent e);

        /// <summary>
        /// Handler signature for the typed pluginprop events.
        /// </summary>
        public delegate void pluginpropRowChangeEventHandler(object sender, pluginpropRowChangeEvent e);

        /// <summary>
        /// Handler signature for the typed reportsink events.
        /// </summary>
        public delegate void reportsinkRowChangeEventHandler(object sender, reportsinkRowChangeEvent e);

        /// <summary>
        /// Handler signature for the typed reportsinkprop events.
        /// </summary>
        public delegate void reportsinkpropRowChangeEventHandler(object sender, reportsinkpropRowChangeEvent e);

        /// <summary>
        /// Parent table of monitored domains, with the name and schema attributes and the hidden
        /// key that links domainprop rows. It creates only domainRow rows and raises typed events
        /// next to the standard DataTable ones.
        /// </summary>
        [DebuggerStepThrough]
        public class domainDataTable : DataTable, IEnumerable
        {
            /// <summary>
            /// Cached columns, set by InitClass for a new table or by InitVars when the columns
            /// came from elsewhere; domainRow reads all values through them.
            /// </summary>
            private DataColumn columnname;
            private DataColumn columnschema;
            private DataColumn columndomain_Id;

            /// <summary>
            /// Default constructor, used for a new data set and by CreateInstance; InitClass
            /// supplies the columns.
            /// </summary>
            internal domainDataTable() : base("domain")
            {
                this.InitClass();
            }

            /// <summary>
            /// Copies table-level settings from a schema-only table, without columns, which the
            /// later Merge provides. Case sensitivity, locale and namespace are copied only where
            /// the source table overrides its data set, so in every other case this table follows
            /// the data set it joins.
            /// </summary>
            internal domainDataTable(DataTable table) : base(table.TableName)
            {
                if (table.CaseSensitive != table.DataSet.CaseSensitive)
                {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared by their string form, the culture name, so two CultureInfo
                // objects for the same culture count as equal.
                if (table.Locale.ToString() != table.DataSet.Locale.ToString())
                {
                    this.Locale = table.Locale;
                }
                if (table.Namespace != table.DataSet.Namespace)
                {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
                this.DisplayExpression = table.DisplayExpression;
            }

            /// <summary>
            /// Counts every entry in Rows, including rows marked Deleted whose deletion has not
            /// been accepted yet.
            /// </summary>
            [Browsable(false)]
            public int Count
            {
                get { return this.Rows.Count; }
            }

            /// <summary>
            /// Column accessors used by domainRow. They return the cached fields, so they are null
            /// until InitClass or InitVars has run.
            /// </summary>
            internal DataColumn nameColumn
            {
                get { return this.columnname; }
            }

            internal DataColumn schemaColumn
            {
                get { return this.columnschema; }
            }

            /// <summary>
            /// Key column shared with domainprop through the foreign key and the relation built in
            /// the data set's InitClass.
            /// </summary>
            internal DataColumn domain_IdColumn
            {
                get { return this.columndomain_Id; }
            }

            /// <summary>
            /// Positional access in Rows order; an index outside 0 to Count minus 1 throws.
            /// </summary>
            public domainRow this[int index]
            {
                get { return (domainRow)this.Rows[index]; }
            }

            /// <summary>
            /// Typed counterparts of RowChanged, RowChanging, RowDeleted and RowDeleting, raised
            /// from the overrides below only when a handler is attached.
            /// </summary>
            public event domainRowChangeEventHandler domainRowChanged;

            public event domainRowChangeEventHandler domainRowChanging;

            public event domainRowChangeEventHandler domainRowDeleted;

            public event domainRowChangeEventHandler domainRowDeleting;

            /// <summary>
            /// Adds a row made by NewdomainRow. A row that already belongs to a table, this one or
            /// another, is rejected by Rows.Add.
            /// </summary>
            public void AdddomainRow(domainRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Creates and adds a domain in one step. The null third item leaves domain_Id to the
            /// auto-increment, so with its default seed 0 and step 1 the first row gets 0 and the
            /// next gets 1. Pass the returned row to AdddomainpropRow to attach settings.
            /// </summary>
            public domainRow AdddomainRow(string name, string schema)
            {
                domainRow rowdomainRow = (domainRow)this.NewRow();
                // Item order follows column order: name, schema, domain_Id.
                rowdomainRow.ItemArray = new object[] { name, schema, null };
                this.Rows.Add(rowdomainRow);
                return rowdomainRow;
            }

            /// <summary>
            /// Enumerates the raw Rows collection; each item is a domainRow and can be cast to one.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Schema-only copy of this table. The base copy creates the new table through
            /// CreateInstance, and InitVars binds the copy's column fields to its own columns.
            /// </summary>
            public override DataTable Clone()
            {
                domainDataTable cln = (domainDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// Lets base routines such as Clone create a domainDataTable rather than a plain
            /// DataTable.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new domainDataTable();
            }

            /// <summary>
            /// Re-binds the column fields by name after columns were supplied from outside
            /// InitClass, as Merge does in the loading paths; a missing column leaves its field
            /// null.
            /// </summary>
            internal void InitVars()
            {
                this.columnname = this.Columns["name"];
                this.columnschema = this.Columns["schema"];
                this.columndomain_Id = this.Columns["domain_Id"];
            }

            /// <summary>
            /// Defines the three columns. name and schema are written as XML attributes, while
            /// domain_Id is hidden from XML and serves only as the key for the nested relation.
            /// </summary>
            private void InitClass()
            {
                this.columnname = new DataColumn("name", typeof(string), null, MappingType.Attribute);
                this.Columns.Add(this.columnname);
                this.columnschema = new DataColumn("schema", typeof(string), null, MappingType.Attribute);
                this.Columns.Add(this.columnschema);
                this.columndomain_Id = new DataColumn("domain_Id", typeof(int), null, MappingType.Hidden);
                this.Columns.Add(this.columndomain_Id);
                // The true flag makes domain_Id the primary key, so ids must be distinct and
                // Rows.Find can locate a domain by id.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] { this.columndomain_Id }, true));
                // An empty column namespace writes name and schema as unqualified attributes
                // instead of placing them in the data set's namespace.
                this.columnname.Namespace = "";
                this.columnschema.Namespace = "";
                // The table numbers new rows itself, and AllowDBNull false means a row can never
                // lack an id.
                this.columndomain_Id.AutoIncrement = true;
                this.columndomain_Id.AllowDBNull = false;
                this.columndomain_Id.Unique = true;
            }

            /// <summary>
            /// Returns a detached domainRow with default values; it joins the table only when
            /// passed to AdddomainRow.
            /// </summary>
            public domainRow NewdomainRow()
            {
                return (domainRow)this.NewRow();
            }

            /// <summary>
            /// Makes every row this table creates, whether through NewRow, loading or merging, a
            /// domainRow; the typed casts elsewhere depend on this.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new domainRow(builder);
            }

            /// <summary>
            /// Arrays of rows from this table, such as Select results, are created with this
            /// element type, so they can be cast to domainRow[].
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(domainRow);
            }

            /// <summary>
            /// The base call comes first, so plain RowChanged handlers run before domainRowChanged;
            /// the arguments are rewrapped with the row cast to domainRow.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.domainRowChanged != null)
                {
                    this.domainRowChanged(this, new domainRowChangeEvent((domainRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Fires before a change is applied, in the same order: base handlers first, then
            /// domainRowChanging.
            /// </summary>
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.domainRowChanging != null)
                {
                    this.domainRowChanging(this, new domainRowChangeEvent((domainRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Fires after a delete; the row is still passed, marked Deleted.
            /// </summary>
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.domainRowDeleted != null)
                {
                    this.domainRowDeleted(this, new domainRowChangeEvent((domainRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Fires before a delete, while the row's values can still be read.
            /// </summary>
            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.domainRowDeleting != null)
                {
                    this.domainRowDeleting(this, new domainRowChangeEvent((domainRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Rows.Remove takes the row out of the collection entirely rather than marking it
            /// Deleted, so no deleted version is kept for change tracking.
            /// </summary>
            public void RemovedomainRow(domainRow row)
            {
                this.Rows.Remove(row);
            }
        }

        /// <summary>
        /// One monitored domain. Its properties read and write through the owning table's cached
        /// columns, and a DBNull value surfaces as StrongTypingException, so callers test
        /// IsnameNull or IsschemaNull first.
        /// </summary>
        [DebuggerStepThrough]
        public class domainRow : DataRow
        {
            /// <summary>
            /// The owning table, cached once so that each property reaches its column without
            /// another lookup.
            /// </summary>
            private domainDataTable tabledomain;

            internal domainRow(DataRowBuilder rb) : base(rb)
            {
                // The table's column fields must already be set when a property is read, or the
                // column passed to the indexer is null.
                this.tabledomain = (domainDataTable)this.Table;
            }

            public string name
            {
                get
                {
                    try
                    {
                        // A DBNull value fails this cast with InvalidCastException, which is
                        // rewrapped with a clearer message.
                        return (string)this[this.tabledomain.nameColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[this.tabledomain.nameColumn] = value; }
            }

            public string schema
            {
                get
                {
                    try
                    {
                        // The same DBNull handling applies to schema, an optional attribute in the
                        // XML.
                        return (string)this[this.tabledomain.schemaColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[this.tabledomain.schemaColumn] = value; }
            }

            /// <summary>
            /// Tests for DBNull, which a domain read from XML has when the name attribute was
            /// absent.
            /// </summary>
            public bool IsnameNull()
            {
                return this.IsNull(this.tabledomain.nameColumn);
            }

            /// <summary>
            /// Stores DBNull, so the name attribute is left out when the domain is written to XML.
            /// </summary>
            public void SetnameNull()
            {
                this[this.tabledomain.nameColumn] = Convert.DBNull;
            }

            /// <summary>
            /// Tests whether the schema attribute is missing; use this before reading schema.
            /// </summary>
            public bool IsschemaNull()
            {
                return this.IsNull(this.tabledomain.schemaColumn);
            }

            /// <summary>
            /// Clears schema to DBNull; the typed getter throws afterwards until a new value is
            /// set.
            /// </summary>
            public void SetschemaNull()
            {
                this[this.tabledomain.schemaColumn] = Convert.DBNull;
            }

            /// <summary>
            /// Finds this domain's settings through the domain_domainprop relation by matching
            /// domain_Id; a domain without settings gives an empty array, not null. The cast works
            /// because domainpropDataTable.GetRowType makes the array typed.
            /// </summary>
            public domainpropRow[] GetdomainpropRows()
            {
                return (domainpropRow[])this.GetChildRows(this.Table.ChildRelations["domain_domainprop"]);
            }
        }

        /// <summary>
        /// Event arguments for the typed domain events: the row and the DataRowAction taken from
        /// the standard event.
        /// </summary>
        [DebuggerStepThrough]
        public class domainRowChangeEvent : EventArgs
        {
            private domainRow eventRow;
            private DataRowAction eventAction;

            public domainRowChangeEvent(domainRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public domainRow Row
            {
                get { return this.eventRow; }
            }

            public DataRowAction Action
            {
                get { return this.eventAction; }
            }
        }

        /// <summary>
        /// Child table of per-domain settings. name is an attribute, value is the text of the
        /// element, and the hidden domain_Id ties each setting to its domain.
        /// </summary>
        [DebuggerStepThrough]
        public class domainpropDataTable : DataTable, IEnumerable
        {
            /// <summary>
            /// Cached columns, read by domainpropRow and bound by InitClass or InitVars.
            /// </summary>
            private DataColumn columnname;
            private DataColumn columnvalue;
            private DataColumn columndomain_Id;

            /// <summary>
            /// Default constructor, used for a new data set and by CreateInstance.
            /// </summary>
            internal domainpropDataTable() : base("domainprop")
            {
                this.InitClass();
            }

            /// <summary>
            /// Same copy rule as domainDataTable: only overriding table settings are copied, and
            /// Merge adds the columns.
            /// </summary>
            internal domainpropDataTable(DataTable table) : base(table.TableName)
            {
                if (table.CaseSensitive != table.DataSet.CaseSensitive)
                {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if (table.Locale.ToString() != table.DataSet.Locale.ToString())
                {
                    this.Locale = table.Locale;
                }
                if (table.Namespace != table.DataSet.Namespace)
                {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
                this.DisplayExpression = table.DisplayExpression;
            }

            /// <summary>
            /// Includes rows marked Deleted until changes are accepted.
            /// </summary>
            [Browsable(false)]
            public int Count
            {
                get { return this.Rows.Count; }
            }

            internal DataColumn nameColumn
            {
                get { return this.columnname; }
            }

            internal DataColumn valueColumn
            {
                get { return this.columnvalue; }
            }

            /// <summary>
            /// Foreign key column; unlike the parent's key, it may repeat, since many settings
            /// share one domain.
            /// </summary>
            internal DataColumn domain_IdColumn
            {
                get { return this.columndomain_Id; }
            }

            /// <summary>
            /// Positional access in Rows order.
            /// </summary>
            public domainpropRow this[int index]
            {
                get { return (domainpropRow)this.Rows[index]; }
            }

            /// <summary>
            /// Typed row events, raised only when a handler is attached.
            /// </summary>
            public event domainpropRowChangeEventHandler domainpropRowChanged;

            public event domainpropRowChangeEventHandler domainpropRowChanging;

            public event domainpropRowChangeEventHandler domainpropRowDeleted;

            public event domainpropRowChangeEventHandler domainpropRowDeleting;

            /// <summary>
            /// Adds a row built with NewdomainpropRow; set its domainRow property first so the
            /// setting has an owner.
            /// </summary>
            public void AdddomainpropRow(domainpropRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Copies the parent's domain_Id, read at index 2, the third column of the domain
            /// table, so reordering that table's columns would copy the wrong value. The parent
            /// must not be null. Example: a parent with domain_Id 4 yields a setting whose
            /// domain_Id is 4.
            /// </summary>
            public domainpropRow AdddomainpropRow(string name, string value, domainRow parentdomainRowBydomain_domainprop)
            {
                domainpropRow rowdomainpropRow = (domainpropRow)this.NewRow();
                rowdomainpropRow.ItemArray = new object[] { name, value, parentdomainRowBydomain_domainprop[2] };
                this.Rows.Add(rowdomainpropRow);
                return rowdomainpropRow;
            }

            /// <summary>
            /// Enumerates the raw rows; each item is a domainpropRow.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Schema-only copy; InitVars binds the copy's column fields.
            /// </summary>
            public override DataTable Clone()
            {
                domainpropDataTable cln = (domainpropDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// Lets base routines create a domainpropDataTable instead of a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new domainpropDataTable();
            }

            /// <summary>
            /// Re-binds the column fields by name after Merge supplied the columns.
            /// </summary>
            internal void InitVars()
            {
                this.columnname = this.Columns["name"];
                this.columnvalue = this.Columns["value"];
                this.columndomain_Id = this.Columns["domain_Id"];
            }

            /// <summary>
            /// No unique constraint on domain_Id here. The value column uses SimpleContent, so it
            /// is written as the text of the domainprop element rather than as an attribute or a
            /// child element.
            /// </summary>
            private void InitClass()
            {
                this.columnname = new DataColumn("name", typeof(string), null, MappingType.Attribute);
                this.Columns.Add(this.columnname);
                this.columnvalue = new DataColumn("value", typeof(string), null, MappingType.SimpleContent);
                this.Columns.Add(this.columnvalue);
                this.columndomain_Id = new DataColumn("domain_Id", typeof(int), null, MappingType.Hidden);
                this.Columns.Add(this.columndomain_Id);
                // Only name gets an empty namespace, since it is the only attribute; value is
                // element text.
                this.columnname.Namespace = "";
            }

            /// <summary>
            /// Returns a detached domainpropRow for AdddomainpropRow.
            /// </summary>
            public domainpropRow NewdomainpropRow()
            {
                return (domainpropRow)this.NewRow();
            }

            /// <summary>
            /// Makes every row of this table a domainpropRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new domainpropRow(builder);
            }

            /// <summary>
            /// Makes arrays from this table domainpropRow[], which GetdomainpropRows relies on.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(domainpropRow);
            }

            /// <summary>
            /// Base handlers first, then domainpropRowChanged with the typed row.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.domainpropRowChanged != null)
                {
                    this.domainpropRowChanged(this, new domainpropRowChangeEvent((domainpropRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Base handlers first, then domainpropRowChanging.
            /// </summary>
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.domainpropRowChanging != null)
                {
                    this.domainpropRowChanging(this, new domainpropRowChangeEvent((domainpropRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Base handlers first, then domainpropRowDeleted.
            /// </summary>
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.domainpropRowDeleted != null)
                {
                    this.domainpropRowDeleted(this, new domainpropRowChangeEvent((domainpropRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Base handlers first, then domainpropRowDeleting.
            /// </summary>
            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.domainpropRowDeleting != null)
                {
                    this.domainpropRowDeleting(this, new domainpropRowChangeEvent((domainpropRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Removes the setting outright, without leaving a Deleted version behind.
            /// </summary>
            public void RemovedomainpropRow(domainpropRow row)
            {
                this.Rows.Remove(row);
            }
        }

        /// <summary>
        /// One domain setting, a name/value pair; a DBNull value surfaces as StrongTypingException
        /// from the typed getters.
        /// </summary>
        [DebuggerStepThrough]
        public class domainpropRow : DataRow
        {
            private domainpropDataTable tabledomainprop;

            internal domainpropRow(DataRowBuilder rb) : base(rb)
            {
                // The owning table is cached so the properties reach their columns directly.
                this.tabledomainprop = (domainpropDataTable)this.Table;
            }

            public string name
            {
                get
                {
                    try
                    {
                        // DBNull fails this cast, and the exception is rewrapped below.
                        return (string)this[this.tabledomainprop.nameColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[this.tabledomainprop.nameColumn] = value; }
            }

            public string value
            {
                get
                {
                    try
                    {
                        // value holds the element text; an element with no text may read back as
                        // DBNull and throw here.
                        return (string)this[this.tabledomainprop.valueColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[this.tabledomainprop.valueColumn] = value; }
            }

            /// <summary>
            /// Navigates to the owning domain through the relation, and gives null when no domain
            /// has a matching domain_Id. Setting it copies the new parent's domain_Id into this
            /// row. The return type is fully qualified because the property has the same name as
            /// the type.
            /// </summary>
            public configuration.domainRow domainRow
            {
                get { return (configuration.domainRow)this.GetParentRow(this.Table.ParentRelations["domain_domainprop"]); }
                set { this.SetParentRow(value, this.Table.ParentRelations["domain_domainprop"]); }
            }

            /// <summary>
            /// Tests for a missing name attribute.
            /// </summary>
            public bool IsnameNull()
            {
                return this.IsNull(this.tabledomainprop.nameColumn);
            }

            public void SetnameNull()
            {
                this[this.tabledomainprop.nameColumn] = Convert.DBNull;
            }

            /// <summary>
            /// Tests for missing value text before the typed getter is read.
            /// </summary>
            public bool IsvalueNull()
            {
                return this.IsNull(this.tabledomainprop.valueColumn);
            }

            /// <summary>
            /// Clears value to DBNull.
            /// </summary>
            public void SetvalueNull()
            {
                this[this.tabledomainprop.valueColumn] = Convert.DBNull;
            }
        }

        /// <summary>
        /// Event arguments for the typed domainprop events.
        /// </summary>
        [DebuggerStepThrough]
        public class domainpropRowChangeEvent : EventArgs
        {
            private domainpropRow eventRow;
            private DataRowAction eventAction;

            public domainpropRowChangeEvent(domainpropRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public domainpropRow Row
            {
                get { return this.eventRow; }
            }

            public DataRowAction Action
            {
                get { return this.eventAction; }
            }
        }

        /// <summary>
        /// Parent table of check plug-ins, with the same layout as the domain table: name and
        /// schema attributes plus a hidden auto-incremented plugin_Id.
        /// </summary>
        [DebuggerStepThrough]
        public class pluginDataTable : DataTable, IEnumerable
        {
            /// <summary>
            /// Cached columns, used by pluginRow.
            /// </summary>
            private DataColumn columnname;
            private DataColumn columnschema;
            private DataColumn columnplugin_Id;

            /// <summary>
            /// Default constructor; InitClass adds the columns.
            /// </summary>
            internal pluginDataTable() : base("plugin")
            {
                this.InitClass();
            }

            /// <summary>
            /// Copies only the table settings that differ from the source data set; the columns
            /// come from Merge.
            /// </summary>
            internal pluginDataTable(DataTable table) : base(table.TableName)
            {
                if (table.CaseSensitive != table.DataSet.CaseSensitive)
                {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Compared by culture name, as in the domain table.
                if (table.Locale.ToString() != table.DataSet.Locale.ToString())
                {
                    this.Locale = table.Locale;
                }
                if (table.Namespace != table.DataSet.Namespace)
                {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
                this.DisplayExpression = table.DisplayExpression;
            }

            /// <summary>
            /// Includes rows marked Deleted until accepted.
            /// </summary>
            [Browsable(false)]
            public int Count
            {
                get { return this.Rows.Count; }
            }

            internal DataColumn nameColumn
            {
                get { return this.columnname; }
            }

            internal DataColumn schemaColumn
            {
                get { return this.columnschema; }
            }

            /// <summary>
            /// Key column matched by pluginprop rows through the relation.
            /// </summary>
            internal DataColumn plugin_IdColumn
            {
                get { return this.columnplugin_Id; }
            }

            /// <summary>
            /// Positional access in Rows order.
            /// </summary>
            public pluginRow this[int index]
            {
                get { return (pluginRow)this.Rows[index]; }
            }

            /// <summary>
            /// Typed row events, raised only when a handler is attached.
            /// </summary>
            public event pluginRowChangeEventHandler pluginRowChanged;

            public event pluginRowChangeEventHandler pluginRowChanging;

            public event pluginRowChangeEventHandler pluginRowDeleted;

            public event pluginRowChangeEventHandler pluginRowDeleting;

            /// <summary>
            /// Adds a row built with NewpluginRow.
            /// </summary>
            public void AddpluginRow(pluginRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Creates and adds a plug-in; the null leaves plugin_Id to the auto-increment, so
            /// plug-ins are numbered 0, 1, 2 in the order they are added.
            /// </summary>
            public pluginRow AddpluginRow(string name, string schema)
            {
                pluginRow rowpluginRow = (pluginRow)this.NewRow();
                rowpluginRow.ItemArray = new object[] { name, schema, null };
                this.Rows.Add(rowpluginRow);
                return rowpluginRow;
            }

            /// <summary>
            /// Enumerates the raw rows; each item is a pluginRow.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Schema-only copy with its column fields re-bound.
            /// </summary>
            public override DataTable Clone()
            {
                pluginDataTable cln = (pluginDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// Lets base routines create a pluginDataTable.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new pluginDataTable();
            }

            /// <summary>
            /// Re-binds the column fields by name.
            /// </summary>
            internal void InitVars()
            {
                this.columnname = this.Columns["name"];
                this.columnschema = this.Columns["schema"];
                this.columnplugin_Id = this.Columns["plugin_Id"];
            }

            /// <summary>
            /// Defines name and schema as attributes and plugin_Id as the hidden, auto-incremented
            /// primary key.
            /// </summary>
            private void InitClass()
            {
                this.columnname = new DataColumn("name", typeof(string), null, MappingType.Attribute);
                this.Columns.Add(this.columnname);
                this.columnschema = new DataColumn("schema", typeof(string), null, MappingType.Attribute);
                this.Columns.Add(this.columnschema);
                this.columnplugin_Id = new DataColumn("plugin_Id", typeof(int), null, MappingType.Hidden);
                this.Columns.Add(this.columnplugin_Id);
                // The true flag makes plugin_Id the primary key of the plugin table.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] { this.columnplugin_Id }, true));
                this.columnname.Namespace = "";
                this.columnschema.Namespace = "";
                // New rows get their id from the table, and the id may never be DBNull.
                this.columnplugin_Id.AutoIncrement = true;
                this.columnplugin_Id.AllowDBNull = false;
                this.columnplugin_Id.Unique = true;
            }

            /// <summary>
            /// Returns a detached pluginRow.
            /// </summary>
            public pluginRow NewpluginRow()
            {
                return (pluginRow)this.NewRow();
            }

            /// <summary>
            /// Makes every row of this table a pluginRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new pluginRow(builder);
            }

            /// <summary>
            /// Makes arrays of this table's rows typed as pluginRow[].
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(pluginRow);
            }

            /// <summary>
            /// Base handlers first, then pluginRowChanged.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.pluginRowChanged != null)
                {
                    this.pluginRowChanged(this, new pluginRowChangeEvent((pluginRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Base handlers first, then pluginRowChanging.
            /// </summary>
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.pluginRowChanging != null)
                {
                    this.pluginRowChanging(this, new pluginRowChangeEvent((pluginRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Base handlers first, then pluginRowDeleted.
            /// </summary>
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.pluginRowDeleted != null)
                {
                    this.pluginRowDeleted(this, new pluginRowChangeEvent((pluginRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Base handlers first, then pluginRowDeleting.
            /// </summary>
            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.pluginRowDeleting != null)
                {
                    this.pluginRowDeleting(this, new pluginRowChangeEvent((pluginRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Removes the plug-in outright rather than marking it Deleted.
            /// </summary>
            public void RemovepluginRow(pluginRow row)
            {
                this.Rows.Remove(row);
            }
        }

        /// <summary>
        /// One check plug-in; test IsnameNull and IsschemaNull before reading the typed properties.
        /// </summary>
        [DebuggerStepThrough]
        public class pluginRow : DataRow
        {
            private pluginDataTable tableplugin;

            internal pluginRow(DataRowBuilder rb) : base(rb)
            {
                // The owning table is cached for column access.
                this.tableplugin = (pluginDataTable)this.Table;
            }

            public string name
            {
                get
                {
                    try
                    {
                        // A DBNull name fails this cast and is rewrapped below.
                        return (string)this[this.tableplugin.nameColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[this.tableplugin.nameColumn] = value; }
            }

            public string schema
            {
                get
                {
                    try
                    {
                        // A DBNull schema fails this cast and is rewrapped the same way.
                        return (string)this[this.tableplugin.schemaColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[this.tableplugin.schemaColumn] = value; }
            }

            /// <summary>
            /// Tests for a missing name attribute.
            /// </summary>
            public bool IsnameNull()
            {
                return this.IsNull(this.tableplugin.nameColumn);
            }

            public void SetnameNull()
            {
                this[this.tableplugin.nameColumn] = Convert.DBNull;
            }

            /// <summary>
            /// Tests for a missing schema attribute.
            /// </summary>
            public bool IsschemaNull()
            {
                return this.IsNull(this.tableplugin.schemaColumn);
            }

            public void SetschemaNull()
            {
                this[this.tableplugin.schemaColumn] = Convert.DBNull;
            }

            /// <summary>
            /// Settings of this plug-in, found through the plugin_pluginprop relation; the array is
            /// empty when there are none.
            /// </summary>
            public pluginpropRow[] GetpluginpropRows()
            {
                return (pluginpropRow[])this.GetChildRows(this.Table.ChildRelations["plugin_pluginprop"]);
            }
        }

        /// <summary>
        /// Event arguments for the typed plugin events.
        /// </summary>
        [DebuggerStepThrough]
        public class pluginRowChangeEvent : EventArgs
        {
            private pluginRow eventRow;
            private DataRowAction eventAction;

            public pluginRowChangeEvent(pluginRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public pluginRow Row
            {
                get { return this.eventRow; }
            }

            public DataRowAction Action
            {
                get { return this.eventAction; }
            }
        }

        /// <summary>
        /// Child table of per-plug-in settings: a name attribute, element text as the value, and a
        /// hidden plugin_Id linking each setting to its plug-in.
        /// </summary>
        [DebuggerStepThrough]
        public class pluginpropDataTable : DataTable, IEnumerable
        {
            /// <summary>
            /// Cached columns, used by pluginpropRow.
            /// </summary>
            private DataColumn columnname;
            private DataColumn columnvalue;
            private DataColumn columnplugin_Id;

            /// <summary>
            /// Default constructor; InitClass adds the columns.
            /// </summary>
            internal pluginpropDataTable() : base("pluginprop")
            {
                this.InitClass();
            }

            /// <summary>
            /// Copies only the overriding table settings; the columns come from Merge.
            /// </summary>
            internal pluginpropDataTable(DataTable table) : base(table.TableName)
            {
                if (table.CaseSensitive != table.DataSet.CaseSensitive)
                {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if (table.Locale.ToString() != table.DataSet.Locale.ToString())
                {
                    this.Locale = table.Locale;
                }
                if (table.Namespace != table.DataSet.Namespace)
                {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
                this.DisplayExpression = table.DisplayExpression;
            }

            /// <summary>
            /// Includes rows marked Deleted until accepted.
            /// </summary>
            [Browsable(false)]
            public int Count
            {
                get { return this.Rows.Count; }
            }

            internal DataColumn nameColumn
            {
                get { return this.columnname; }
            }

            internal DataColumn valueColumn
            {
                get { return this.columnvalue; }
            }

            /// <summary>
            /// Foreign key column, which may repeat across the settings of one plug-in.
            /// </summary>
            internal DataColumn plugin_IdColumn
            {
                get { return this.columnplugin_Id; }
            }

            /// <summary>
            /// Positional access in Rows order.
            /// </summary>
            public pluginpropRow this[int index]
            {
                get { return (pluginpropRow)this.Rows[index]; }
            }

            /// <summary>
            /// Typed row events, raised only when a handler is attached.
            /// </summary>
            public event pluginpropRowChangeEventHandler pluginpropRowChanged;

            public event pluginpropRowChangeEventHandler pluginpropRowChanging;

            public event pluginpropRowChangeEventHandler pluginpropRowDeleted;

            public event pluginpropRowChangeEventHandler pluginpropRowDeleting;

            /// <summary>
            /// Adds a row built with NewpluginpropRow.
            /// </summary>
            public void AddpluginpropRow(pluginpropRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Copies plugin_Id from index 2 of the parent, the third plugin column, so the parent
            /// must be non-null and keep its column order.
            /// </summary>
            public pluginpropRow AddpluginpropRow(string name, string value, pluginRow parentpluginRowByplugin_pluginprop)
            {
                pluginpropRow rowpluginpropRow = (pluginpropRow)this.NewRow();
                rowpluginpropRow.ItemArray = new object[] { name, value, parentpluginRowByplugin_pluginprop[2] };
                this.Rows.Add(rowpluginpropRow);
                return rowpluginpropRow;
            }

            /// <summary>
            /// Enumerates the raw rows; each item is a pluginpropRow.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Schema-only copy with its column fields re-bound.
            /// </summary>
            public override DataTable Clone()
            {
                pluginpropDataTable cln = (pluginpropDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// Lets base routines create a pluginpropDataTable.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new pluginpropDataTable();
            }

            /// <summary>
            /// Re-binds the column fields by name.
            /// </summary>
            internal void InitVars()
            {
                this.columnname = this.Columns["name"];
                this.columnvalue = this.Columns["value"];
                this.columnplugin_Id = this.Columns["plugin_Id"];
            }

            /// <summary>
            /// No unique constraint on plugin_Id, and value is written as element text through
            /// SimpleContent.
            /// </summary>
            private void InitClass()
            {
                this.columnname = new DataColumn("name", typeof(string), null, MappingType.Attribute);
                this.Columns.Add(this.columnname);
                this.columnvalue = new DataColumn("value", typeof(string), null, MappingType.SimpleContent);
                this.Columns.Add(this.columnvalue);
                this.columnplugin_Id = new DataColumn("plugin_Id", typeof(int), null, MappingType.Hidden);
                this.Columns.Add(this.columnplugin_Id);
                this.columnname.Namespace = "";
            }

            /// <summary>
            /// Returns a detached pluginpropRow.
            /// </summary>
            public pluginpropRow NewpluginpropRow()
            {
                return (pluginpropRow)this.NewRow();
            }

            /// <summary>
            /// Makes every row of this table a pluginpropRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new pluginpropRow(builder);
            }

            /// <summary>
            /// Makes arrays of this table's rows typed, which GetpluginpropRows relies on.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(pluginpropRow);
            }

            /// <summary>
            /// Base handlers first, then pluginpropRowChanged.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.pluginpropRowChanged != null)
                {
                    this.pluginpropRowChanged(this, new pluginpropRowChangeEvent((pluginpropRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Base handlers first, then pluginpropRowChanging.
            /// </summary>
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.pluginpropRowChanging != null)
                {
                    this.pluginpropRowChanging(this, new pluginpropRowChangeEvent((pluginpropRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Base handlers first, then pluginpropRowDeleted.
            /// </summary>
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.pluginpropRowDeleted != null)
                {
                    this.pluginpropRowDeleted(this, new pluginpropRowChangeEvent((pluginpropRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Base handlers first, then pluginpropRowDeleting.
            /// </summary>
            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.pluginpropRowDeleting != null)
                {
                    this.pluginpropRowDeleting(this, new pluginpropRowChangeEvent((pluginpropRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Removes the setting outright.
            /// </summary>
            public void RemovepluginpropRow(pluginpropRow row)
            {
                this.Rows.Remove(row);
            }
        }

        /// <summary>
        /// One plug-in setting; its typed getters throw StrongTypingException on DBNull.
        /// </summary>
        [DebuggerStepThrough]
        public class pluginpropRow : DataRow
        {
            private pluginpropDataTable tablepluginprop;

            internal pluginpropRow(DataRowBuilder rb) : base(rb)
            {
                // The owning table is cached for column access.
                this.tablepluginprop = (pluginpropDataTable)this.Table;
            }

            public string name
            {
                get
                {
                    try
                    {
                        // DBNull fails the cast and is rewrapped.
                        return (string)this[this.tablepluginprop.nameColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[this.tablepluginprop.nameColumn] = value; }
            }

            public string value
            {
                get
                {
                    try
                    {
                        // Empty or missing element text can read back as DBNull; test with
                        // IsvalueNull first.
                        return (string)this[this.tablepluginprop.valueColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[this.tablepluginprop.valueColumn] = value; }
            }

            /// <summary>
            /// Owning plug-in through the relation; null when no plug-in has a matching plugin_Id.
            /// Setting it copies the new parent's id.
            /// </summary>
            public configuration.pluginRow pluginRow
            {
                get { return (configuration.pluginRow)this.GetParentRow(this.Table.ParentRelations["plugin_pluginprop"]); }
                set { this.SetParentRow(value, this.Table.ParentRelations["plugin_pluginprop"]); }
            }

            /// <summary>
            /// Tests for a missing name attribute.
            /// </summary>
            public bool IsnameNull()
            {
                return this.IsNull(this.tablepluginprop.nameColumn);
            }

            public void SetnameNull()
            {
                this[this.tablepluginprop.nameColumn] = Convert.DBNull;
            }

            /// <summary>
            /// Tests for missing value text.
            /// </summary>
            public bool IsvalueNull()
            {
                return this.IsNull(this.tablepluginprop.valueColumn);
            }

            public void SetvalueNull()
            {
                this[this.tablepluginprop.valueColumn] = Convert.DBNull;
            }
        }

        /// <summary>
        /// Event arguments for the typed pluginprop events.
        /// </summary>
        [DebuggerStepThrough]
        public class pluginpropRowChangeEvent : EventArgs
        {
            private pluginpropRow eventRow;
            private DataRowAction eventAction;

            public pluginpropRowChangeEvent(pluginpropRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public pluginpropRow Row
            {
                get { return this.eventRow; }
            }

            public DataRowAction Action
            {
                get { return this.eventAction; }
            }
        }

        /// <summary>
        /// Parent table of report outputs, with the same layout as the domain and plugin tables and
        /// its own hidden reportsink_Id key.
        /// </summary>
        [DebuggerStepThrough]
        public class reportsinkDataTable : DataTable, IEnumerable
        {
            /// <summary>
            /// Cached columns, used by reportsinkRow.
            /// </summary>
            private DataColumn columnname;
            private DataColumn columnschema;
            private DataColumn columnreportsink_Id;

            /// <summary>
            /// Default constructor; InitClass adds the columns.
            /// </summary>
            internal reportsinkDataTable() : base("reportsink")
            {
                this.InitClass();
            }

            /// <summary>
            /// Copies only the overriding table settings; the columns come from Merge.
            /// </summary>
            internal reportsinkDataTable(DataTable table) : base(table.TableName)
            {
                if (table.CaseSensitive != table.DataSet.CaseSensitive)
                {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if (table.Locale.ToString() != table.DataSet.Locale.ToString())
                {
                    this.Locale = table.Locale;
                }
                if (table.Namespace != table.DataSet.Namespace)
                {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
                this.DisplayExpression = table.DisplayExpression;
            }

            /// <summary>
            /// Includes rows marked Deleted until accepted.
            /// </summary>
            [Browsable(false)]
            public int Count
            {
                get { return this.Rows.Count; }
            }

            internal DataColumn nameColumn
            {
                get { return this.columnname; }
            }

            internal DataColumn schemaColumn
            {
                get { return this.columnschema; }
            }

            /// <summary>
            /// Key column matched by reportsinkprop rows.
            /// </summary>
            internal DataColumn reportsink_IdColumn
            {
                get { return this.columnreportsink_Id; }
            }

            /// <summary>
            /// Positional access in Rows order.
            /// </summary>
            public reportsinkRow this[int index]
            {
                get { return (reportsinkRow)this.Rows[index]; }
            }

            /// <summary>
            /// Typed row events, raised only when a handler is attached.
            /// </summary>
            public event reportsinkRowChangeEventHandler reportsinkRowChanged;

            public event reportsinkRowChangeEventHandler reportsinkRowChanging;

            public event reportsinkRowChangeEventHandler reportsinkRowDeleted;

            public event reportsinkRowChangeEventHandler reportsinkRowDeleting;

            /// <summary>
            /// Adds a row built with NewreportsinkRow.
            /// </summary>
            public void AddreportsinkRow(reportsinkRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Creates and adds a report sink; the id comes from the auto-increment, starting at 0.
            /// </summary>
            public reportsinkRow AddreportsinkRow(string name, string schema)
            {
                reportsinkRow rowreportsinkRow = (reportsinkRow)this.NewRow();
                rowreportsinkRow.ItemArray = new object[] { name, schema, null };
                this.Rows.Add(rowreportsinkRow);
                return rowreportsinkRow;
            }

            /// <summary>
            /// Enumerates the raw rows; each item is a reportsinkRow.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Schema-only copy with its column fields re-bound.
            /// </summary>
            public override DataTable Clone()
            {
                reportsinkDataTable cln = (reportsinkDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// Lets base routines create a reportsinkDataTable.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new reportsinkDataTable();
            }

            /// <summary>
            /// Re-binds the column fields by name.
            /// </summary>
            internal void InitVars()
            {
                this.columnname = this.Columns["name"];
                this.columnschema = this.Columns["schema"];
                this.columnreportsink_Id = this.Columns["reportsink_Id"];
            }

            /// <summary>
            /// Defines name and schema as attributes and reportsink_Id as the hidden primary key.
            /// </summary>
            private void InitClass()
            {
                this.columnname = new DataColumn("name", typeof(string), null, MappingType.Attribute);
                this.Columns.Add(this.columnname);
                this.columnschema = new DataColumn("schema", typeof(string), null, MappingType.Attribute);
                this.Columns.Add(this.columnschema);
                this.columnreportsink_Id = new DataColumn("reportsink_Id", typeof(int), null, MappingType.Hidden);
                this.Columns.Add(this.columnreportsink_Id);
                // The true flag makes reportsink_Id the primary key.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] { this.columnreportsink_Id }, true));
                this.columnname.Namespace = "";
                this.columnschema.Namespace = "";
                // Ids are generated by the table and may never be DBNull.
                this.columnreportsink_Id.AutoIncrement = true;
                this.columnreportsink_Id.AllowDBNull = false;
                this.columnreportsink_Id.Unique = true;
            }

            /// <summary>
            /// Returns a detached reportsinkRow.
            /// </summary>
            public reportsinkRow NewreportsinkRow()
            {
                return (reportsinkRow)this.NewRow();
            }

            /// <summary>
            /// Makes every row of this table a reportsinkRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new reportsinkRow(builder);
            }

            /// <summary>
            /// Makes arrays of this table's rows typed.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(reportsinkRow);
            }

            /// <summary>
            /// Base handlers first, then reportsinkRowChanged.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.reportsinkRowChanged != null)
                {
                    this.reportsinkRowChanged(this, new reportsinkRowChangeEvent((reportsinkRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Base handlers first, then reportsinkRowChanging.
            /// </summary>
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.reportsinkRowChanging != null)
                {
                    this.reportsinkRowChanging(this, new reportsinkRowChangeEvent((reportsinkRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Base handlers first, then reportsinkRowDeleted.
            /// </summary>
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.reportsinkRowDeleted != null)
                {
                    this.reportsinkRowDeleted(this, new reportsinkRowChangeEvent((reportsinkRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Base handlers first, then reportsinkRowDeleting.
            /// </summary>
            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.reportsinkRowDeleting != null)
                {
                    this.reportsinkRowDeleting(this, new reportsinkRowChangeEvent((reportsinkRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Removes the report sink outright.
            /// </summary>
            public void RemovereportsinkRow(reportsinkRow row)
            {
                this.Rows.Remove(row);
            }
        }

        /// <summary>
        /// One report output; test for DBNull before using the typed properties.
        /// </summary>
        [DebuggerStepThrough]
        public class reportsinkRow : DataRow
        {
            private reportsinkDataTable tablereportsink;

            internal reportsinkRow(DataRowBuilder rb) : base(rb)
            {
                // The owning table is cached for column access.
                this.tablereportsink = (reportsinkDataTable)this.Table;
            }

            public string name
            {
                get
                {
                    try
                    {
                        // A DBNull name fails the cast and is rewrapped.
                        return (string)this[this.tablereportsink.nameColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[this.tablereportsink.nameColumn] = value; }
            }

            public string schema
            {
                get
                {
                    try
                    {
                        // A DBNull schema fails the cast and is rewrapped.
                        return (string)this[this.tablereportsink.schemaColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[this.tablereportsink.schemaColumn] = value; }
            }

            /// <summary>
            /// Tests for a missing name attribute.
            /// </summary>
            public bool IsnameNull()
            {
                return this.IsNull(this.tablereportsink.nameColumn);
            }

            public void SetnameNull()
            {
                this[this.tablereportsink.nameColumn] = Convert.DBNull;
            }

            /// <summary>
            /// Tests for a missing schema attribute.
            /// </summary>
            public bool IsschemaNull()
            {
                return this.IsNull(this.tablereportsink.schemaColumn);
            }

            public void SetschemaNull()
            {
                this[this.tablereportsink.schemaColumn] = Convert.DBNull;
            }

            /// <summary>
            /// Settings of this report sink through the reportsink_reportsinkprop relation; the
            /// array is empty when there are none.
            /// </summary>
            public reportsinkpropRow[] GetreportsinkpropRows()
            {
                return (reportsinkpropRow[])this.GetChildRows(this.Table.ChildRelations["reportsink_reportsinkprop"]);
            }
        }

        /// <summary>
        /// Event arguments for the typed reportsink events.
        /// </summary>
        [DebuggerStepThrough]
        public class reportsinkRowChangeEvent : EventArgs
        {
            private reportsinkRow eventRow;
            private DataRowAction eventAction;

            public reportsinkRowChangeEvent(reportsinkRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public reportsinkRow Row
            {
                get { return this.eventRow; }
            }

            public DataRowAction Action
            {
                get { return this.eventAction; }
            }
        }

        /// <summary>
        /// Child table of per-report-sink settings: a name attribute, element text as the value,
        /// and a hidden reportsink_Id link.
        /// </summary>
        [DebuggerStepThrough]
        public class reportsinkpropDataTable : DataTable, IEnumerable
        {
            /// <summary>
            /// Cached columns, used by reportsinkpropRow.
            /// </summary>
            private DataColumn columnname;
            private DataColumn columnvalue;
            private DataColumn columnreportsink_Id;

            /// <summary>
            /// Default constructor; InitClass adds the columns.
            /// </summary>
            internal reportsinkpropDataTable() : base("reportsinkprop")
            {
                this.InitClass();
            }

            /// <summary>
            /// Copies only the overriding table settings; the columns come from Merge.
            /// </summary>
            internal reportsinkpropDataTable(DataTable table) : base(table.TableName)
            {
                if (table.CaseSensitive != table.DataSet.CaseSensitive)
                {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if (table.Locale.ToString() != table.DataSet.Locale.ToString())
                {
                    this.Locale = table.Locale;
                }
                if (table.Namespace != table.DataSet.Namespace)
                {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
                this.DisplayExpression = table.DisplayExpression;
            }

            /// <summary>
            /// Includes rows marked Deleted until accepted.
            /// </summary>
            [Browsable(false)]
            public int Count
            {
                get { return this.Rows.Count; }
            }

            internal DataColumn nameColumn
            {
                get { return this.columnname; }
            }

            internal DataColumn valueColumn
            {
                get { return this.columnvalue; }
            }

            /// <summary>
            /// Foreign key column, shared by all settings of one report sink.
            /// </summary>
            internal DataColumn reportsink_IdColumn
            {
                get { return this.columnreportsink_Id; }
            }

            /// <summary>
            /// Positional access in Rows order.
            /// </summary>
            public reportsinkpropRow this[int index]
            {
                get { return (reportsinkpropRow)this.Rows[index]; }
            }

            /// <summary>
            /// Typed row events, raised only when a handler is attached.
            /// </summary>
            public event reportsinkpropRowChangeEventHandler reportsinkpropRowChanged;

            public event reportsinkpropRowChangeEventHandler reportsinkpropRowChanging;

            public event reportsinkpropRowChangeEventHandler reportsinkpropRowDeleted;

            public event reportsinkpropRowChangeEventHandler reportsinkpropRowDeleting;

            /// <summary>
            /// Adds a row built with NewreportsinkpropRow.
            /// </summary>
            public void AddreportsinkpropRow(reportsinkpropRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Copies reportsink_Id from index 2 of the parent, its third column; the parent must
            /// be non-null. Example: a parent with id 1 gives a setting with reportsink_Id 1.
            /// </summary>
            public reportsinkpropRow AddreportsinkpropRow(string name, string value, reportsinkRow parentreportsinkRowByreportsink_reportsinkprop)
            {
                reportsinkpropRow rowreportsinkpropRow = (reportsinkpropRow)this.NewRow();
                rowreportsinkpropRow.ItemArray = new object[] { name, value, parentreportsinkRowByreportsink_reportsinkprop[2] };
                this.Rows.Add(rowreportsinkpropRow);
                return rowreportsinkpropRow;
            }

            /// <summary>
            /// Enumerates the raw rows; each item is a reportsinkpropRow.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Schema-only copy with its column fields re-bound.
            /// </summary>
            public override DataTable Clone()
            {
                reportsinkpropDataTable cln = (reportsinkpropDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// Lets base routines create a reportsinkpropDataTable.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new reportsinkpropDataTable();
            }

            /// <summary>
            /// Re-binds the column fields by name.
            /// </summary>
            internal void InitVars()
            {
                this.columnname = this.Columns["name"];
                this.columnvalue = this.Columns["value"];
                this.columnreportsink_Id = this.Columns["reportsink_Id"];
            }

            /// <summary>
            /// No unique constraint on reportsink_Id, and value is written as element text.
            /// </summary>
            private void InitClass()
            {
                this.columnname = new DataColumn("name", typeof(string), null, MappingType.Attribute);
                this.Columns.Add(this.columnname);
                this.columnvalue = new DataColumn("value", typeof(string), null, MappingType.SimpleContent);
                this.Columns.Add(this.columnvalue);
                this.columnreportsink_Id = new DataColumn("reportsink_Id", typeof(int), null, MappingType.Hidden);
                this.Columns.Add(this.columnreportsink_Id);
                this.columnname.Namespace = "";
            }

            /// <summary>
            /// Returns a detached reportsinkpropRow.
            /// </summary>
            public reportsinkpropRow NewreportsinkpropRow()
            {
                return (reportsinkpropRow)this.NewRow();
            }

            /// <summary>
            /// Makes every row of this table a reportsinkpropRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new reportsinkpropRow(builder);
            }

            /// <summary>
            /// Makes arrays of this table's rows typed, which GetreportsinkpropRows relies on.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(reportsinkpropRow);
            }

            /// <summary>
            /// Base handlers first, then reportsinkpropRowChanged.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.reportsinkpropRowChanged != null)
                {
                    this.reportsinkpropRowChanged(this, new reportsinkpropRowChangeEvent((reportsinkpropRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Base handlers first, then reportsinkpropRowChanging.
            /// </summary>
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.reportsinkpropRowChanging != null)
                {
                    this.reportsinkpropRowChanging(this, new reportsinkpropRowChangeEvent((reportsinkpropRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Base handlers first, then reportsinkpropRowDeleted.
            /// </summary>
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.reportsinkpropRowDeleted != null)
                {
                    this.reportsinkpropRowDeleted(this, new reportsinkpropRowChangeEvent((reportsinkpropRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Base handlers first, then reportsinkpropRowDeleting.
            /// </summary>
            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.reportsinkpropRowDeleting != null)
                {
                    this.reportsinkpropRowDeleting(this, new reportsinkpropRowChangeEvent((reportsinkpropRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Removes the setting outright.
            /// </summary>
            public void RemovereportsinkpropRow(reportsinkpropRow row)
            {
                this.Rows.Remove(row);
            }
        }

        /// <summary>
        /// One report sink setting; the typed getters throw StrongTypingException on DBNull.
        /// </summary>
        [DebuggerStepThrough]
        public class reportsinkpropRow : DataRow
        {
            private reportsinkpropDataTable tablereportsinkprop;

            internal reportsinkpropRow(DataRowBuilder rb) : base(rb)
            {
                // The owning table is cached for column access.
                this.tablereportsinkprop = (reportsinkpropDataTable)this.Table;
            }

            public string name
            {
                get
                {
                    try
                    {
                        // DBNull fails the cast and is rewrapped.
                        return (string)this[this.tablereportsinkprop.nameColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[this.tablereportsinkprop.nameColumn] = value; }
            }

            public string value
            {
                get
                {
                    try
                    {
                        // Missing element text can read back as DBNull; test with IsvalueNull
                        // first.
                        return (string)this[this.tablereportsinkprop.valueColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[this.tablereportsinkprop.valueColumn] = value; }
            }

            /// <summary>
            /// Owning report sink through the relation; null when none matches. Setting it copies
            /// the new parent's reportsink_Id.
            /// </summary>
            public configuration.reportsinkRow reportsinkRow
            {
                get { return (configuration.reportsinkRow)this.GetParentRow(this.Table.ParentRelations["reportsink_reportsinkprop"]); }
                set { this.SetParentRow(value, this.Table.ParentRelations["reportsink_reportsinkprop"]); }
            }

            /// <summary>
            /// Tests for a missing name attribute.
            /// </summary>
            public bool IsnameNull()
            {
                return this.IsNull(this.tablereportsinkprop.nameColumn);
            }

            public void SetnameNull()
            {
                this[this.tablereportsinkprop.nameColumn] = Convert.DBNull;
            }

            /// <summary>
            /// Tests for missing value text.
            /// </summary>
            public bool IsvalueNull()
            {
                return this.IsNull(this.tablereportsinkprop.valueColumn);
            }

            public void SetvalueNull()
            {
                this[this.tablereportsinkprop.valueColumn] = Convert.DBNull;
            }
        }

        /// <summary>
        /// Event arguments for the typed reportsinkprop events: the row and the action from the
        /// standard event.
        /// </summary>
        [DebuggerStepThrough]
        public class reportsinkpropRowChangeEvent : EventArgs
        {
            private reportsinkpropRow eventRow;
            private DataRowAction eventAction;

            public reportsinkpropRowChangeEvent(reportsinkpropRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public reportsinkpropRow Row
            {
                get { return this.eventRow; }
            }

            public DataRowAction Action
            {
                get { return this.eventAction; }
            }
        }
    }
}
