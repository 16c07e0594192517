/*
 * Moves service records between the Services table of an OLE DB database and a typed Services
 * DataTable. One SELECT reads every column, and INSERT, UPDATE and DELETE commands keyed on SerNo
 * write them back through positional ? parameters. The connection, the adapter that holds the
 * write commands, and the read command are each built on first use, and all of them share one
 * connection configured as PlanDataConnectionString. Fill and GetData point the adapter at the
 * read command. Batch Update lets the adapter choose a command from each row's state, while the
 * column-wise Insert, Update and Delete methods fill the shared parameters and run one command.
 */
namespace DataSetsTableAdapters {
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.ComponentModel.DataObjectAttribute(true)]
    [global::System.ComponentModel.DesignerAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner" +
        ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
    public class ServicesTableAdapter : global::System.ComponentModel.Component {
        
        /// <summary>
        /// Built on the first read of Adapter and then kept for the component's life. Its table
        /// mapping, its insert, update and delete commands, and their parameter objects are
        /// therefore created once and reused by every call. Its SelectCommand is not set when it is
        /// built; Fill and GetData assign it from the command collection on each call. Code in this
        /// class reaches it through Adapter, except InitAdapter, which creates it.
        /// </summary>
        private global::System.Data.OleDb.OleDbDataAdapter _adapter;
        
        /// <summary>
        /// The one OleDbConnection shared by every command in this adapter. It stays null until
        /// Connection is first read, which builds it from configuration, or until Connection is
        /// assigned. Because all commands point at the same object, a caller that opens it once can
        /// run Fill, Insert, Update and Delete in a row on that open connection. Each of these
        /// methods leaves an already open connection open.
        /// </summary>
        private global::System.Data.OleDb.OleDbConnection _connection;
        
        /// <summary>
        /// Read commands, built on the first read of CommandCollection. Here there is one, the
        /// full-column SELECT at index 0 that both Fill and GetData use. It is kept apart from the
        /// adapter so that a newly assigned connection can be pushed to it even while it is not the
        /// adapter's SelectCommand.
        /// </summary>
        private global::System.Data.OleDb.OleDbCommand[] _commandCollection;
        
        /// <summary>
        /// Read only by Fill. As a bool field it starts false, but the constructor sets it to true,
        /// so a new adapter clears the target table before loading unless a caller turns the flag
        /// off afterwards.
        /// </summary>
        private bool _clearBeforeFill;
        
        /// <summary>
        /// Construction touches no database and reads no configuration. The connection, adapter and
        /// commands are created on first use, so a wrong connection string, or one absent from
        /// configuration, shows up at the first data call rather than here. The only state set is
        /// ClearBeforeFill = true. Every member carries DebuggerNonUserCode, so with Just My Code
        /// enabled the debugger steps over these members; turn that option off to break inside
        /// them.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public ServicesTableAdapter() {
            this.ClearBeforeFill = true;
        }
        
        /// <summary>
        /// Private getter that builds on first use. Its first read runs InitAdapter, which reads
        /// Connection, so touching Adapter also builds the connection when nothing has built it
        /// yet. Every later read returns the same instance. The parameter objects set up once in
        /// InitAdapter are therefore the same objects that Insert, Update and Delete overwrite on
        /// each call, and values from one call sit in them until the next call replaces them.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private global::System.Data.OleDb.OleDbDataAdapter Adapter {
            get {
                // A null field is the only sign that setup has not run; there is no separate flag.
                // The first read after construction builds all 113 column mappings and 228 write
                // parameters in one go: 1 for the DELETE, 113 for the INSERT and 114 for the
                // UPDATE.
                if ((this._adapter == null)) {
                    this.InitAdapter();
                }
                return this._adapter;
            }
        }
        
        /// <summary>
        /// Internal, so only code in the same assembly can read or replace the connection. A read
        /// builds the connection from configuration on first use. An assignment stores the new
        /// object and then repoints every command, including any command that the assignment itself
        /// causes to be built. Later calls therefore all run on the assigned connection.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        internal global::System.Data.OleDb.OleDbConnection Connection {
            get {
                if ((this._connection == null)) {
                    // InitConnection looks the string up by name. If PlanDataConnectionString is
                    // absent from configuration, the ConnectionStrings indexer returns null, and
                    // reading its ConnectionString throws NullReferenceException at this first
                    // use.
                    this.InitConnection();
                }
                return this._connection;
            }
            set {
                // The field is stored before any command is touched. Reading Adapter below may run
                // InitAdapter for the first time, and InitAdapter reads Connection. Because the
                // field already holds the new value, the commands are built on that value rather
                // than on a fresh connection from configuration.
                this._connection = value;
                // By this point the Adapter read above has run InitAdapter if needed, so the write
                // commands exist. Each one is repointed so that batch Update and the column-wise
                // Insert, Update and Delete use the assigned connection. Without this step they
                // would keep the connection they were built with.
                if ((this.Adapter.InsertCommand != null)) {
                    this.Adapter.InsertCommand.Connection = value;
                }
                if ((this.Adapter.DeleteCommand != null)) {
                    this.Adapter.DeleteCommand.Connection = value;
                }
                if ((this.Adapter.UpdateCommand != null)) {
                    this.Adapter.UpdateCommand.Connection = value;
                }
                // Also repoints the read commands, building them first if CommandCollection has
                // not been read yet. The adapter's SelectCommand needs no step of its own, because
                // Fill and GetData copy it from this collection on each call. For example, after a
                // caller assigns an open connection, GetData runs its SELECT on that connection,
                // and since the connection was already open the adapter leaves it open afterwards.
                for (int i = 0; (i < this.CommandCollection.Length); i = (i + 1)) {
                    if ((this.CommandCollection[i] != null)) {
                        ((global::System.Data.OleDb.OleDbCommand)(this.CommandCollection[i])).Connection = value;
                    }
                }
            }
        }
        
        /// <summary>
        /// Protected, so a class derived from this adapter can reach the read commands. Built on
        /// first use like Adapter, on whatever connection Connection returns at that moment. After
        /// that, only the Connection setter changes which connection these commands use.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        protected global::System.Data.OleDb.OleDbCommand[] CommandCollection {
            get {
                if ((this._commandCollection == null)) {
                    this.InitCommandCollection();
                }
                return this._commandCollection;
            }
        }
        
        /// <summary>
        /// Affects Fill only; GetData always loads into a new, empty table. For example, a table
        /// holding 40 rows that is filled while the flag is true ends with exactly the rows the
        /// SELECT returns, say 35. With the flag false, the 40 existing rows are not cleared first,
        /// and the fetched rows are loaded into the same table alongside them.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public bool ClearBeforeFill {
            get {
                return this._clearBeforeFill;
            }
            set {
                this._clearBeforeFill = value;
            }
        }
        
        /// <summary>
        /// Builds the adapter in three parts: a table mapping so that Fill puts rows into the typed
        /// Services table, a DELETE and an UPDATE that find rows by SerNo, and an INSERT that
        /// writes every column. It runs once, from the Adapter getter. Each command's Connection
        /// assignment reads the Connection property, so the connection is created here if no
        /// earlier call created it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitAdapter() {
            // A new OleDbDataAdapter has no commands. SelectCommand stays unset here because Fill
            // and GetData supply it on each call. Batch Update needs only the three write commands
            // set below.
            this._adapter = new global::System.Data.OleDb.OleDbDataAdapter();
            // The adapter names its first result set "Table". This mapping links that name to the
            // DataSet table "Services", and its column mappings decide which DataTable column each
            // result column fills. Fill and batch Update on this adapter both go through it.
            global::System.Data.Common.DataTableMapping tableMapping = new global::System.Data.Common.DataTableMapping();
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "Services";
            // One mapping per selected column, 113 in all, listed in SELECT order. There are 57
            // single fields from SerNo to Modified, then five setup tiers of four fields, then
            // nine quantity breaks of four fields: 57 + 5 × 4 + 9 × 4 = 113. Every mapping keeps
            // the same name on both sides, so renaming a column in the SELECT needs the matching
            // change here and in the typed table.
            tableMapping.ColumnMappings.Add("SerNo", "SerNo");
            tableMapping.ColumnMappings.Add("CatNo", "CatNo");
            tableMapping.ColumnMappings.Add("Name", "Name");
            tableMapping.ColumnMappings.Add("Size", "Size");
            tableMapping.ColumnMappings.Add("Colors", "Colors");
            tableMapping.ColumnMappings.Add("SaleDept", "SaleDept");
            tableMapping.ColumnMappings.Add("VendorNo", "VendorNo");
            tableMapping.ColumnMappings.Add("QtyBy", "QtyBy");
            tableMapping.ColumnMappings.Add("Divide", "Divide");
            tableMapping.ColumnMappings.Add("Round", "Round");
            tableMapping.ColumnMappings.Add("Markup", "Markup");
            tableMapping.ColumnMappings.Add("PriceBy", "PriceBy");
            tableMapping.ColumnMappings.Add("MinPrice", "MinPrice");
            tableMapping.ColumnMappings.Add("Unit", "Unit");
            tableMapping.ColumnMappings.Add("Step", "Step");
            tableMapping.ColumnMappings.Add("SerStatus", "SerStatus");
            tableMapping.ColumnMappings.Add("SerNote", "SerNote");
            tableMapping.ColumnMappings.Add("ProdDepID", "ProdDepID");
            tableMapping.ColumnMappings.Add("SerRemind", "SerRemind");
            tableMapping.ColumnMappings.Add("Name2", "Name2");
            tableMapping.ColumnMappings.Add("DefNote", "DefNote");
            tableMapping.ColumnMappings.Add("Caliper", "Caliper");
            tableMapping.ColumnMappings.Add("SortNo", "SortNo");
            tableMapping.ColumnMappings.Add("DefPlate", "DefPlate");
            tableMapping.ColumnMappings.Add("AutoAdd", "AutoAdd");
            tableMapping.ColumnMappings.Add("Multiply", "Multiply");
            tableMapping.ColumnMappings.Add("LiftBy", "LiftBy");
            tableMapping.ColumnMappings.Add("AskHowMany", "AskHowMany");
            tableMapping.ColumnMappings.Add("WasteBy", "WasteBy");
            tableMapping.ColumnMappings.Add("TimeBy", "TimeBy");
            tableMapping.ColumnMappings.Add("SetTime", "SetTime");
            tableMapping.ColumnMappings.Add("ImpHour", "ImpHour");
            tableMapping.ColumnMappings.Add("CostBy", "CostBy");
            tableMapping.ColumnMappings.Add("CostHr", "CostHr");
            tableMapping.ColumnMappings.Add("WageHr", "WageHr");
            tableMapping.ColumnMappings.Add("CostOH", "CostOH");
            tableMapping.ColumnMappings.Add("Markup2", "Markup2");
            tableMapping.ColumnMappings.Add("Markup3", "Markup3");
            tableMapping.ColumnMappings.Add("AdjustBy", "AdjustBy");
            tableMapping.ColumnMappings.Add("Bid", "Bid");
            tableMapping.ColumnMappings.Add("Rush", "Rush");
            tableMapping.ColumnMappings.Add("Spcl", "Spcl");
            tableMapping.ColumnMappings.Add("Operator", "Operator");
            tableMapping.ColumnMappings.Add("Tag", "Tag");
            tableMapping.ColumnMappings.Add("SchedBy", "SchedBy");
            tableMapping.ColumnMappings.Add("MinLevel", "MinLevel");
            tableMapping.ColumnMappings.Add("ReOrder", "ReOrder");
            // Stock fields are loaded like any other column. Nothing in this class changes InStock
            // or OnOrder when services are inserted or updated, so their values move only when a
            // caller writes new ones.
            tableMapping.ColumnMappings.Add("InStock", "InStock");
            tableMapping.ColumnMappings.Add("OnOrder", "OnOrder");
            tableMapping.ColumnMappings.Add("SKU", "SKU");
            tableMapping.ColumnMappings.Add("UPC", "UPC");
            tableMapping.ColumnMappings.Add("FSC", "FSC");
            tableMapping.ColumnMappings.Add("OptTax", "OptTax");
            tableMapping.ColumnMappings.Add("OptCom", "OptCom");
            tableMapping.ColumnMappings.Add("OptWO", "OptWO");
            tableMapping.ColumnMappings.Add("OptInv", "OptInv");
            tableMapping.ColumnMappings.Add("Modified", "Modified");
            // The five setup tiers are stored as repeated column groups rather than as rows of
            // another table, so each tier always takes four fixed columns. A sixth tier would need
            // new columns here, in the SELECT, in both write command texts and their parameter
            // lists, and in every Insert and Update signature.
            tableMapping.ColumnMappings.Add("SetFor1", "SetFor1");
            tableMapping.ColumnMappings.Add("SetTime1", "SetTime1");
            tableMapping.ColumnMappings.Add("SetCost1", "SetCost1");
            tableMapping.ColumnMappings.Add("SetPrice1", "SetPrice1");
            tableMapping.ColumnMappings.Add("SetFor2", "SetFor2");
            tableMapping.ColumnMappings.Add("SetTime2", "SetTime2");
            tableMapping.ColumnMappings.Add("SetCost2", "SetCost2");
            tableMapping.ColumnMappings.Add("SetPrice2", "SetPrice2");
            tableMapping.ColumnMappings.Add("SetFor3", "SetFor3");
            tableMapping.ColumnMappings.Add("SetTime3", "SetTime3");
            tableMapping.ColumnMappings.Add("SetCost3", "SetCost3");
            tableMapping.ColumnMappings.Add("SetPrice3", "SetPrice3");
            tableMapping.ColumnMappings.Add("SetFor4", "SetFor4");
            tableMapping.ColumnMappings.Add("SetTime4", "SetTime4");
            tableMapping.ColumnMappings.Add("SetCost4", "SetCost4");
            tableMapping.ColumnMappings.Add("SetPrice4", "SetPrice4");
            tableMapping.ColumnMappings.Add("SetFor5", "SetFor5");
            tableMapping.ColumnMappings.Add("SetTime5", "SetTime5");
            tableMapping.ColumnMappings.Add("SetCost5", "SetCost5");
            tableMapping.ColumnMappings.Add("SetPrice5", "SetPrice5");
            // The nine quantity breaks follow the same four-column shape: QBreakN, UnitsHrN,
            // RunCostN, RunPriceN. They appear in this order here, in the SELECT, and in the
            // INSERT and UPDATE column lists. That shared order is what keeps the positional
            // parameters below lined up with their columns.
            tableMapping.ColumnMappings.Add("QBreak1", "QBreak1");
            tableMapping.ColumnMappings.Add("UnitsHr1", "UnitsHr1");
            tableMapping.ColumnMappings.Add("RunCost1", "RunCost1");
            tableMapping.ColumnMappings.Add("RunPrice1", "RunPrice1");
            tableMapping.ColumnMappings.Add("QBreak2", "QBreak2");
            tableMapping.ColumnMappings.Add("UnitsHr2", "UnitsHr2");
            tableMapping.ColumnMappings.Add("RunCost2", "RunCost2");
            tableMapping.ColumnMappings.Add("RunPrice2", "RunPrice2");
            tableMapping.ColumnMappings.Add("QBreak3", "QBreak3");
            tableMapping.ColumnMappings.Add("UnitsHr3", "UnitsHr3");
            tableMapping.ColumnMappings.Add("RunCost3", "RunCost3");
            tableMapping.ColumnMappings.Add("RunPrice3", "RunPrice3");
            tableMapping.ColumnMappings.Add("QBreak4", "QBreak4");
            tableMapping.ColumnMappings.Add("UnitsHr4", "UnitsHr4");
            tableMapping.ColumnMappings.Add("RunCost4", "RunCost4");
            tableMapping.ColumnMappings.Add("RunPrice4", "RunPrice4");
            tableMapping.ColumnMappings.Add("QBreak5", "QBreak5");
            tableMapping.ColumnMappings.Add("UnitsHr5", "UnitsHr5");
            tableMapping.ColumnMappings.Add("RunCost5", "RunCost5");
            tableMapping.ColumnMappings.Add("RunPrice5", "RunPrice5");
            tableMapping.ColumnMappings.Add("QBreak6", "QBreak6");
            tableMapping.ColumnMappings.Add("UnitsHr6", "UnitsHr6");
            tableMapping.ColumnMappings.Add("RunCost6", "RunCost6");
            tableMapping.ColumnMappings.Add("RunPrice6", "RunPrice6");
            tableMapping.ColumnMappings.Add("QBreak7", "QBreak7");
            tableMapping.ColumnMappings.Add("UnitsHr7", "UnitsHr7");
            tableMapping.ColumnMappings.Add("RunCost7", "RunCost7");
            tableMapping.ColumnMappings.Add("RunPrice7", "RunPrice7");
            tableMapping.ColumnMappings.Add("QBreak8", "QBreak8");
            tableMapping.ColumnMappings.Add("UnitsHr8", "UnitsHr8");
            tableMapping.ColumnMappings.Add("RunCost8", "RunCost8");
            tableMapping.ColumnMappings.Add("RunPrice8", "RunPrice8");
            tableMapping.ColumnMappings.Add("QBreak9", "QBreak9");
            tableMapping.ColumnMappings.Add("UnitsHr9", "UnitsHr9");
            tableMapping.ColumnMappings.Add("RunCost9", "RunCost9");
            tableMapping.ColumnMappings.Add("RunPrice9", "RunPrice9");
            // The mapping takes effect only once it is added to the adapter. Fill and batch Update
            // on this adapter both read it from TableMappings.
            this._adapter.TableMappings.Add(tableMapping);
            // The DELETE's single ? placeholder is positional. The OLE DB provider binds
            // parameters by their order in the collection, not by their names, so Original_SerNo
            // has to stay the first and only parameter of this command.
            this._adapter.DeleteCommand = new global::System.Data.OleDb.OleDbCommand();
            // Reading Connection here builds the connection if needed. The command keeps this
            // connection until the Connection setter repoints it.
            this._adapter.DeleteCommand.Connection = this.Connection;
            // Only the key appears in the WHERE clause. A batch delete therefore removes the
            // stored record even if someone changed its other columns after it was read; no other
            // column is compared.
            this._adapter.DeleteCommand.CommandText = "DELETE FROM `Services` WHERE ((`SerNo` = ?))";
            this._adapter.DeleteCommand.CommandType = global::System.Data.CommandType.Text;
            // Reads the Original version of SerNo. In a batch Update, a row whose key was edited
            // in memory before it was deleted is still removed under the key the database holds.
            // Size, precision and scale are 0, so they are taken from the value. The column-wise
            // Delete sets Value directly, so SourceColumn and the row version matter only in batch
            // saves.
            this._adapter.DeleteCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Original_SerNo", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SerNo", global::System.Data.DataRowVersion.Original, false, null));
            // The INSERT names all 113 columns, SerNo included, so the key value comes from the
            // caller or the row, not from the database. Its 113 ? placeholders are filled in order
            // by the 113 parameters added below. Inserting, removing or reordering one parameter
            // shifts every value after it into the wrong column.
            this._adapter.InsertCommand = new global::System.Data.OleDb.OleDbCommand();
            // As with the DELETE, this read of Connection returns the shared object, so all three
            // write commands end up on the same connection.
            this._adapter.InsertCommand.Connection = this.Connection;
            this._adapter.InsertCommand.CommandText = @"INSERT INTO `Services` (`SerNo`, `CatNo`, `Name`, `Size`, `Colors`, `SaleDept`, `VendorNo`, `QtyBy`, `Divide`, `Round`, `Markup`, `PriceBy`, `MinPrice`, `Unit`, `Step`, `SerStatus`, `SerNote`, `ProdDepID`, `SerRemind`, `Name2`, `DefNote`, `Caliper`, `SortNo`, `DefPlate`, `AutoAdd`, `Multiply`, `LiftBy`, `AskHowMany`, `WasteBy`, `TimeBy`, `SetTime`, `ImpHour`, `CostBy`, `CostHr`, `WageHr`, `CostOH`, `Markup2`, `Markup3`, `AdjustBy`, `Bid`, `Rush`, `Spcl`, `Operator`, `Tag`, `SchedBy`, `MinLevel`, `ReOrder`, `InStock`, `OnOrder`, `SKU`, `UPC`, `FSC`, `OptTax`, `OptCom`, `OptWO`, `OptInv`, `Modified`, `SetFor1`, `SetTime1`, `SetCost1`, `SetPrice1`, `SetFor2`, `SetTime2`, `SetCost2`, `SetPrice2`, `SetFor3`, `SetTime3`, `SetCost3`, `SetPrice3`, `SetFor4`, `SetTime4`, `SetCost4`, `SetPrice4`, `SetFor5`, `SetTime5`, `SetCost5`, `SetPrice5`, `QBreak1`, `UnitsHr1`, `RunCost1`, `RunPrice1`, `QBreak2`, `UnitsHr2`, `RunCost2`, `RunPrice2`, `QBreak3`, `UnitsHr3`, `RunCost3`, `RunPrice3`, `QBreak4`, `UnitsHr4`, `RunCost4`, `RunPrice4`, `QBreak5`, `UnitsHr5`, `RunCost5`, `RunPrice5`, `QBreak6`, `UnitsHr6`, `RunCost6`, `RunPrice6`, `QBreak7`, `UnitsHr7`, `RunCost7`, `RunPrice7`, `QBreak8`, `UnitsHr8`, `RunCost8`, `RunPrice8`, `QBreak9`, `UnitsHr9`, `RunCost9`, `RunPrice9`) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
            this._adapter.InsertCommand.CommandType = global::System.Data.CommandType.Text;
            // Insert parameters read the Current version of their column, the value the row holds
            // now. Parameter i fills placeholder i. So Parameters[0] is SerNo and Parameters[12]
            // is MinPrice, the thirteenth column listed. The column-wise Insert method writes to
            // exactly these indices.
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SerNo", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SerNo", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("CatNo", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CatNo", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Name", global::System.Data.OleDb.OleDbType.VarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Name", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Size", global::System.Data.OleDb.OleDbType.VarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Size", global::System.Data.DataRowVersion.Current, false, null));
            // UnsignedTinyInt parameters carry byte values, 0 to 255. Colors, SaleDept, VendorNo
            // and QtyBy all use this type. The Insert signature takes them as byte?, so a larger
            // value cannot be passed through that method.
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Colors", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Colors", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SaleDept", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SaleDept", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("VendorNo", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "VendorNo", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QtyBy", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QtyBy", global::System.Data.DataRowVersion.Current, false, null));
            // Divide, Round and Markup are Integer parameters, so they hold whole numbers only.
            // With these types, a fractional value such as 12.5 cannot be stored in Markup.
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Divide", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Divide", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Round", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Round", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Markup", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Markup", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("PriceBy", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "PriceBy", global::System.Data.DataRowVersion.Current, false, null));
            // MinPrice is one of three Currency parameters, along with CostHr and WageHr, and all
            // three take decimal values. Currency is a fixed-point type, so an amount like 0.10 is
            // held exactly, unlike the values in the Single columns.
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("MinPrice", global::System.Data.OleDb.OleDbType.Currency, 0, global::System.Data.ParameterDirection.Input, 0, 0, "MinPrice", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Unit", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Unit", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Step", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Step", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SerStatus", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SerStatus", global::System.Data.DataRowVersion.Current, false, null));
            // SerNote is the one long-text parameter; the other text columns use VarWChar. With
            // size 0, the length sent is taken from each value.
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SerNote", global::System.Data.OleDb.OleDbType.LongVarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SerNote", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("ProdDepID", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "ProdDepID", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SerRemind", global::System.Data.OleDb.OleDbType.VarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SerRemind", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Name2", global::System.Data.OleDb.OleDbType.VarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Name2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("DefNote", global::System.Data.OleDb.OleDbType.VarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "DefNote", global::System.Data.DataRowVersion.Current, false, null));
            // Single parameters pass float values. Caliper, SetTime, ImpHour, CostOH, Bid, Rush
            // and Spcl use this type, so they keep about seven significant digits. A value like
            // 0.1 is stored as the nearest float rather than exactly.
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Caliper", global::System.Data.OleDb.OleDbType.Single, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Caliper", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SortNo", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SortNo", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("DefPlate", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "DefPlate", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("AutoAdd", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "AutoAdd", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Multiply", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Multiply", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("LiftBy", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "LiftBy", global::System.Data.DataRowVersion.Current, false, null));
            // AskHowMany is a text parameter placed among numeric settings. Its Insert and Update
            // arguments are strings to match.
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("AskHowMany", global::System.Data.OleDb.OleDbType.VarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "AskHowMany", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("WasteBy", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "WasteBy", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("TimeBy", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "TimeBy", global::System.Data.DataRowVersion.Current, false, null));
            // The single SetTime column is Single, while the tiered SetTime1 to SetTime5 below are
            // Integer. A fractional time fits this column but not the tier columns.
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetTime", global::System.Data.OleDb.OleDbType.Single, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetTime", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("ImpHour", global::System.Data.OleDb.OleDbType.Single, 0, global::System.Data.ParameterDirection.Input, 0, 0, "ImpHour", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("CostBy", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CostBy", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("CostHr", global::System.Data.OleDb.OleDbType.Currency, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CostHr", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("WageHr", global::System.Data.OleDb.OleDbType.Currency, 0, global::System.Data.ParameterDirection.Input, 0, 0, "WageHr", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("CostOH", global::System.Data.OleDb.OleDbType.Single, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CostOH", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Markup2", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Markup2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Markup3", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Markup3", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("AdjustBy", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "AdjustBy", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Bid", global::System.Data.OleDb.OleDbType.Single, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Bid", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Rush", global::System.Data.OleDb.OleDbType.Single, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Rush", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Spcl", global::System.Data.OleDb.OleDbType.Single, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Spcl", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Operator", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Operator", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Tag", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Tag", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SchedBy", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SchedBy", global::System.Data.DataRowVersion.Current, false, null));
            // MinLevel, ReOrder, InStock and OnOrder are Integer parameters, so stock quantities
            // are whole numbers within the int range.
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("MinLevel", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "MinLevel", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("ReOrder", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "ReOrder", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("InStock", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "InStock", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("OnOrder", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "OnOrder", global::System.Data.DataRowVersion.Current, false, null));
            // SKU, UPC and FSC are plain text parameters with no format of their own here;
            // whatever string is passed is stored.
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SKU", global::System.Data.OleDb.OleDbType.VarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SKU", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UPC", global::System.Data.OleDb.OleDbType.VarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UPC", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("FSC", global::System.Data.OleDb.OleDbType.VarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "FSC", global::System.Data.DataRowVersion.Current, false, null));
            // OptTax is Integer, while OptCom, OptWO and OptInv are UnsignedTinyInt, and the
            // method signatures follow the same split (int? against byte?). Changing one column's
            // type means changing, together: its parameter here, its twin in the UPDATE list, the
            // typed column, and both signatures.
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("OptTax", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "OptTax", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("OptCom", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "OptCom", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("OptWO", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "OptWO", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("OptInv", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "OptInv", global::System.Data.DataRowVersion.Current, false, null));
            // Modified goes out as OleDbType.Date from a DateTime?. Nothing in this class sets it,
            // so the stored value is whatever the caller or the row supplies.
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Modified", global::System.Data.OleDb.OleDbType.Date, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Modified", global::System.Data.DataRowVersion.Current, false, null));
            // Setup tiers start at index 57, right after Modified at 56. Tier n covers 57 + 4(n −
            // 1) to 60 + 4(n − 1). For tier 3 that is 65 to 68, with SetPrice3 at 68.
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetFor1", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetFor1", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetTime1", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetTime1", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetCost1", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetCost1", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetPrice1", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetPrice1", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetFor2", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetFor2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetTime2", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetTime2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetCost2", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetCost2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetPrice2", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetPrice2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetFor3", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetFor3", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetTime3", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetTime3", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetCost3", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetCost3", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetPrice3", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetPrice3", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetFor4", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetFor4", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetTime4", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetTime4", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetCost4", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetCost4", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetPrice4", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetPrice4", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetFor5", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetFor5", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetTime5", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetTime5", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetCost5", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetCost5", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetPrice5", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetPrice5", global::System.Data.DataRowVersion.Current, false, null));
            // Quantity breaks start at index 77, right after SetPrice5 at 76. Break n covers 77 +
            // 4(n − 1) to 80 + 4(n − 1), so break 9 ends at 112, the last insert parameter.
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QBreak1", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QBreak1", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UnitsHr1", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UnitsHr1", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunCost1", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunCost1", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunPrice1", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunPrice1", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QBreak2", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QBreak2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UnitsHr2", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UnitsHr2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunCost2", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunCost2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunPrice2", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunPrice2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QBreak3", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QBreak3", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UnitsHr3", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UnitsHr3", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunCost3", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunCost3", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunPrice3", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunPrice3", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QBreak4", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QBreak4", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UnitsHr4", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UnitsHr4", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunCost4", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunCost4", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunPrice4", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunPrice4", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QBreak5", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QBreak5", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UnitsHr5", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UnitsHr5", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunCost5", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunCost5", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunPrice5", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunPrice5", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QBreak6", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QBreak6", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UnitsHr6", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UnitsHr6", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunCost6", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunCost6", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunPrice6", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunPrice6", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QBreak7", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QBreak7", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UnitsHr7", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UnitsHr7", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunCost7", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunCost7", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunPrice7", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunPrice7", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QBreak8", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QBreak8", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UnitsHr8", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UnitsHr8", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunCost8", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunCost8", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunPrice8", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunPrice8", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QBreak9", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QBreak9", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UnitsHr9", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UnitsHr9", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunCost9", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunCost9", global::System.Data.DataRowVersion.Current, false, null));
            // This is the last insert parameter. The collection now holds 113 entries, indices 0
            // to 112, one for each placeholder in the INSERT.
            this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunPrice9", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunPrice9", global::System.Data.DataRowVersion.Current, false, null));
            // The UPDATE rewrites every column, the key included, and finds the row by key alone.
            // No other column is compared in the WHERE clause. An update therefore goes through
            // even if another user changed the same row after it was read, and their values are
            // replaced by these.
            this._adapter.UpdateCommand = new global::System.Data.OleDb.OleDbCommand();
            this._adapter.UpdateCommand.Connection = this.Connection;
            this._adapter.UpdateCommand.CommandText = @"UPDATE `Services` SET `SerNo` = ?, `CatNo` = ?, `Name` = ?, `Size` = ?, `Colors` = ?, `SaleDept` = ?, `VendorNo` = ?, `QtyBy` = ?, `Divide` = ?, `Round` = ?, `Markup` = ?, `PriceBy` = ?, `MinPrice` = ?, `Unit` = ?, `Step` = ?, `SerStatus` = ?, `SerNote` = ?, `ProdDepID` = ?, `SerRemind` = ?, `Name2` = ?, `DefNote` = ?, `Caliper` = ?, `SortNo` = ?, `DefPlate` = ?, `AutoAdd` = ?, `Multiply` = ?, `LiftBy` = ?, `AskHowMany` = ?, `WasteBy` = ?, `TimeBy` = ?, `SetTime` = ?, `ImpHour` = ?, `CostBy` = ?, `CostHr` = ?, `WageHr` = ?, `CostOH` = ?, `Markup2` = ?, `Markup3` = ?, `AdjustBy` = ?, `Bid` = ?, `Rush` = ?, `Spcl` = ?, `Operator` = ?, `Tag` = ?, `SchedBy` = ?, `MinLevel` = ?, `ReOrder` = ?, `InStock` = ?, `OnOrder` = ?, `SKU` = ?, `UPC` = ?, `FSC` = ?, `OptTax` = ?, `OptCom` = ?, `OptWO` = ?, `OptInv` = ?, `Modified` = ?, `SetFor1` = ?, `SetTime1` = ?, `SetCost1` = ?, `SetPrice1` = ?, `SetFor2` = ?, `SetTime2` = ?, `SetCost2` = ?, `SetPrice2` = ?, `SetFor3` = ?, `SetTime3` = ?, `SetCost3` = ?, `SetPrice3` = ?, `SetFor4` = ?, `SetTime4` = ?, `SetCost4` = ?, `SetPrice4` = ?, `SetFor5` = ?, `SetTime5` = ?, `SetCost5` = ?, `SetPrice5` = ?, `QBreak1` = ?, `UnitsHr1` = ?, `RunCost1` = ?, `RunPrice1` = ?, `QBreak2` = ?, `UnitsHr2` = ?, `RunCost2` = ?, `RunPrice2` = ?, `QBreak3` = ?, `UnitsHr3` = ?, `RunCost3` = ?, `RunPrice3` = ?, `QBreak4` = ?, `UnitsHr4` = ?, `RunCost4` = ?, `RunPrice4` = ?, `QBreak5` = ?, `UnitsHr5` = ?, `RunCost5` = ?, `RunPrice5` = ?, `QBreak6` = ?, `UnitsHr6` = ?, `RunCost6` = ?, `RunPrice6` = ?, `QBreak7` = ?, `UnitsHr7` = ?, `RunCost7` = ?, `RunPrice7` = ?, `QBreak8` = ?, `UnitsHr8` = ?, `RunCost8` = ?, `RunPrice8` = ?, `QBreak9` = ?, `UnitsHr9` = ?, `RunCost9` = ?, `RunPrice9` = ? WHERE ((`SerNo` = ?))";
            this._adapter.UpdateCommand.CommandType = global::System.Data.CommandType.Text;
            // The 113 SET parameters repeat the insert list with the same order and types, so
            // index i names the same column in both commands. The 114th parameter, added last,
            // belongs to the WHERE clause.
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SerNo", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SerNo", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("CatNo", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CatNo", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Name", global::System.Data.OleDb.OleDbType.VarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Name", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Size", global::System.Data.OleDb.OleDbType.VarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Size", global::System.Data.DataRowVersion.Current, false, null));
            // Each type here mirrors its insert twin. If one side changes without the other, the
            // same value would be converted one way on insert and another way on update.
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Colors", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Colors", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SaleDept", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SaleDept", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("VendorNo", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "VendorNo", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QtyBy", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QtyBy", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Divide", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Divide", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Round", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Round", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Markup", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Markup", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("PriceBy", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "PriceBy", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("MinPrice", global::System.Data.OleDb.OleDbType.Currency, 0, global::System.Data.ParameterDirection.Input, 0, 0, "MinPrice", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Unit", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Unit", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Step", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Step", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SerStatus", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SerStatus", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SerNote", global::System.Data.OleDb.OleDbType.LongVarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SerNote", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("ProdDepID", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "ProdDepID", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SerRemind", global::System.Data.OleDb.OleDbType.VarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SerRemind", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Name2", global::System.Data.OleDb.OleDbType.VarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Name2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("DefNote", global::System.Data.OleDb.OleDbType.VarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "DefNote", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Caliper", global::System.Data.OleDb.OleDbType.Single, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Caliper", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SortNo", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SortNo", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("DefPlate", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "DefPlate", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("AutoAdd", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "AutoAdd", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Multiply", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Multiply", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("LiftBy", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "LiftBy", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("AskHowMany", global::System.Data.OleDb.OleDbType.VarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "AskHowMany", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("WasteBy", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "WasteBy", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("TimeBy", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "TimeBy", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetTime", global::System.Data.OleDb.OleDbType.Single, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetTime", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("ImpHour", global::System.Data.OleDb.OleDbType.Single, 0, global::System.Data.ParameterDirection.Input, 0, 0, "ImpHour", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("CostBy", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CostBy", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("CostHr", global::System.Data.OleDb.OleDbType.Currency, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CostHr", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("WageHr", global::System.Data.OleDb.OleDbType.Currency, 0, global::System.Data.ParameterDirection.Input, 0, 0, "WageHr", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("CostOH", global::System.Data.OleDb.OleDbType.Single, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CostOH", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Markup2", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Markup2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Markup3", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Markup3", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("AdjustBy", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "AdjustBy", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Bid", global::System.Data.OleDb.OleDbType.Single, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Bid", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Rush", global::System.Data.OleDb.OleDbType.Single, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Rush", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Spcl", global::System.Data.OleDb.OleDbType.Single, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Spcl", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Operator", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Operator", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Tag", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Tag", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SchedBy", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SchedBy", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("MinLevel", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "MinLevel", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("ReOrder", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "ReOrder", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("InStock", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "InStock", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("OnOrder", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "OnOrder", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SKU", global::System.Data.OleDb.OleDbType.VarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SKU", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UPC", global::System.Data.OleDb.OleDbType.VarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UPC", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("FSC", global::System.Data.OleDb.OleDbType.VarWChar, 0, global::System.Data.ParameterDirection.Input, 0, 0, "FSC", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("OptTax", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "OptTax", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("OptCom", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "OptCom", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("OptWO", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "OptWO", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("OptInv", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, global::System.Data.ParameterDirection.Input, 0, 0, "OptInv", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Modified", global::System.Data.OleDb.OleDbType.Date, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Modified", global::System.Data.DataRowVersion.Current, false, null));
            // Setup-tier SET values sit at 57 to 76, four per tier in For, Time, Cost, Price
            // order, as in the INSERT.
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetFor1", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetFor1", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetTime1", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetTime1", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetCost1", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetCost1", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetPrice1", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetPrice1", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetFor2", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetFor2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetTime2", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetTime2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetCost2", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetCost2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetPrice2", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetPrice2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetFor3", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetFor3", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetTime3", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetTime3", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetCost3", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetCost3", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetPrice3", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetPrice3", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetFor4", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetFor4", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetTime4", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetTime4", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetCost4", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetCost4", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetPrice4", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetPrice4", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetFor5", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetFor5", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetTime5", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetTime5", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetCost5", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetCost5", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("SetPrice5", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SetPrice5", global::System.Data.DataRowVersion.Current, false, null));
            // Quantity-break SET values sit at 77 to 112, four per break in QBreak, UnitsHr,
            // RunCost, RunPrice order.
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QBreak1", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QBreak1", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UnitsHr1", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UnitsHr1", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunCost1", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunCost1", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunPrice1", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunPrice1", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QBreak2", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QBreak2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UnitsHr2", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UnitsHr2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunCost2", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunCost2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunPrice2", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunPrice2", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QBreak3", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QBreak3", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UnitsHr3", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UnitsHr3", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunCost3", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunCost3", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunPrice3", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunPrice3", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QBreak4", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QBreak4", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UnitsHr4", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UnitsHr4", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunCost4", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunCost4", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunPrice4", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunPrice4", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QBreak5", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QBreak5", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UnitsHr5", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UnitsHr5", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunCost5", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunCost5", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunPrice5", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunPrice5", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QBreak6", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QBreak6", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UnitsHr6", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UnitsHr6", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunCost6", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunCost6", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunPrice6", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunPrice6", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QBreak7", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QBreak7", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UnitsHr7", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UnitsHr7", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunCost7", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunCost7", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunPrice7", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunPrice7", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QBreak8", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QBreak8", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UnitsHr8", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UnitsHr8", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunCost8", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunCost8", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunPrice8", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunPrice8", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("QBreak9", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "QBreak9", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("UnitsHr9", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "UnitsHr9", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunCost9", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunCost9", global::System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("RunPrice9", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RunPrice9", global::System.Data.DataRowVersion.Current, false, null));
            // The 114th parameter fills the WHERE placeholder. It reads the row's Original SerNo,
            // while the SET uses the Current one, so a batch save can renumber a record. With an
            // original of 120 and a current of 125, the command sets SerNo to 125 where SerNo is
            // 120.
            this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Original_SerNo", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SerNo", global::System.Data.DataRowVersion.Original, false, null));
        }
        
        /// <summary>
        /// Creates the connection from the configuration entry named PlanDataConnectionString, and
        /// runs only when the field is null. The connection is created closed; Fill, GetData and
        /// the column-wise methods open it when they need it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitConnection() {
            this._connection = new global::System.Data.OleDb.OleDbConnection();
            // The string is read only at this moment. A later change to the configured value
            // reaches this adapter only through a newly assigned connection or a new adapter
            // instance.
            this._connection.ConnectionString = global::System.Configuration.ConfigurationManager.ConnectionStrings["PlanDataConnectionString"].ConnectionString;
        }
        
        /// <summary>
        /// Builds the single read command. Its SELECT names every column explicitly, in the order
        /// the table mapping uses, with no WHERE or ORDER BY. Fill and GetData therefore always
        /// load the whole Services table, in whatever order the database returns the rows.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitCommandCollection() {
            // The array length sets how many read commands exist. Fill and GetData both use only
            // index 0.
            this._commandCollection = new global::System.Data.OleDb.OleDbCommand[1];
            this._commandCollection[0] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[0].Connection = this.Connection;
            // Size is quoted with brackets here, while the write commands quote every name with
            // backquotes. Both styles mark an identifier in Access SQL, so keep its quoting when
            // editing this list.
            this._commandCollection[0].CommandText = @"SELECT SerNo, CatNo, Name, [Size], Colors, SaleDept, VendorNo, QtyBy, Divide, Round, Markup, PriceBy, MinPrice, Unit, Step, SerStatus, SerNote, ProdDepID, SerRemind, Name2, DefNote, Caliper, SortNo, DefPlate, AutoAdd, Multiply, LiftBy, AskHowMany, WasteBy, TimeBy, SetTime, ImpHour, CostBy, CostHr, WageHr, CostOH, Markup2, Markup3, AdjustBy, Bid, Rush, Spcl, Operator, Tag, SchedBy, MinLevel, ReOrder, InStock, OnOrder, SKU, UPC, FSC, OptTax, OptCom, OptWO, OptInv, Modified, SetFor1, SetTime1, SetCost1, SetPrice1, SetFor2, SetTime2, SetCost2, SetPrice2, SetFor3, SetTime3, SetCost3, SetPrice3, SetFor4, SetTime4, SetCost4, SetPrice4, SetFor5, SetTime5, SetCost5, SetPrice5, QBreak1, UnitsHr1, RunCost1, RunPrice1, QBreak2, UnitsHr2, RunCost2, RunPrice2, QBreak3, UnitsHr3, RunCost3, RunPrice3, QBreak4, UnitsHr4, RunCost4, RunPrice4, QBreak5, UnitsHr5, RunCost5, RunPrice5, QBreak6, UnitsHr6, RunCost6, RunPrice6, QBreak7, UnitsHr7, RunCost7, RunPrice7, QBreak8, UnitsHr8, RunCost8, RunPrice8, QBreak9, UnitsHr9, RunCost9, RunPrice9 FROM Services";
            this._commandCollection[0].CommandType = global::System.Data.CommandType.Text;
        }
        
        /// <summary>
        /// Loads every Services row into the given typed table and returns the number of rows added
        /// or refreshed. DataObjectMethod marks it as the default Fill method for data-bound
        /// controls such as ObjectDataSource. A null table throws: at Clear when ClearBeforeFill is
        /// true, or inside the adapter otherwise.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, true)]
        public virtual int Fill(DataSets.ServicesDataTable dataTable) {
            // SelectCommand is assigned on every call rather than once in InitAdapter, so it
            // always matches the current first element of the command collection.
            this.Adapter.SelectCommand = this.CommandCollection[0];
            // With ClearBeforeFill false nothing is removed first, so rows already in the table
            // stay.
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            // Adapter.Fill opens the connection if it is closed and closes it again when done; an
            // already open connection is left open. Loaded rows are marked Unchanged, so they take
            // part in a later batch Update only after they are edited.
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }
        
        /// <summary>
        /// Runs the same SELECT as Fill, but into a table it creates, so the result never holds
        /// earlier rows and ClearBeforeFill has no effect. It is marked as the default Select
        /// method for data-bound controls.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, true)]
        public virtual DataSets.ServicesDataTable GetData() {
            // Assigned here too, because GetData may be the first call on the adapter, and
            // InitAdapter leaves SelectCommand unset.
            this.Adapter.SelectCommand = this.CommandCollection[0];
            DataSets.ServicesDataTable dataTable = new DataSets.ServicesDataTable();
            // The count returned by Fill is dropped; callers read it from the returned table's
            // Rows.Count.
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        /// <summary>
        /// Batch save of a typed table. The adapter runs DeleteCommand for Deleted rows,
        /// InsertCommand for Added rows and UpdateCommand for Modified rows, and skips Unchanged
        /// ones, taking each parameter value from the row by SourceColumn and DataRowVersion. It
        /// returns the number of rows saved. A command that affects no row raises
        /// DBConcurrencyException, for example when updating a row whose SerNo was removed from the
        /// database after it was read.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(DataSets.ServicesDataTable dataTable) {
            // Saved rows have their changes accepted. Calling this twice in a row therefore sends
            // nothing the second time and returns 0.
            return this.Adapter.Update(dataTable);
        }
        
        /// <summary>
        /// Saves the changes in the table named Services inside the given DataSet; other tables in
        /// it are left alone. The same per-row-state rules and the same exceptions apply as for the
        /// table overload.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(DataSets dataSet) {
            return this.Adapter.Update(dataSet, "Services");
        }
        
        /// <summary>
        /// Saves one row by wrapping it in a one-element array, so the same per-row-state rules
        /// apply. An Unchanged row produces no command and a return of 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(global::System.Data.DataRow dataRow) {
            return this.Adapter.Update(new global::System.Data.DataRow[] {
                        dataRow});
        }
        
        /// <summary>
        /// Saves only the given rows, which lets a caller write a subset of a table's changes.
        /// Parameter values are read from each row by column name, so the rows must come from a
        /// table that has the mapped Services columns.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(global::System.Data.DataRow[] dataRows) {
            return this.Adapter.Update(dataRows);
        }
        
        /// <summary>
        /// Removes the record whose SerNo equals the argument and returns the number of rows
        /// removed: 1 when that key exists, 0 when it does not. Unlike batch Update, a 0 result
        /// raises no error. The caller has to check the return value to learn that nothing was
        /// deleted.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Delete, true)]
        public virtual int Delete(int? Original_SerNo) {
            // A null key is sent as DBNull. An SQL equality test against NULL is never true, so no
            // row is removed and the method returns 0.
            if ((Original_SerNo == null)) {
                this.Adapter.DeleteCommand.Parameters[0].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                // Boxing a non-null int? gives a plain int, which matches the Integer parameter.
                this.Adapter.DeleteCommand.Parameters[0].Value = ((object)(Original_SerNo));
            }
            // The state is captured before opening so the finally block can restore it. This
            // method closes only a connection it opened itself.
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.DeleteCommand.Connection.State;
            // ConnectionState is a flags enum, so Open is tested with a bitwise AND. Any state
            // that includes the Open bit counts as already open and is not opened again.
            if (((this.Adapter.DeleteCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                // Open throws if the connection string or the database file is wrong. The
                // exception leaves the method before ExecuteNonQuery, so there is nothing to undo.
                this.Adapter.DeleteCommand.Connection.Open();
            }
            int returnValue;
            // The finally block runs whether the command succeeds or throws. A failed delete
            // therefore does not leave open a connection this method opened, and the exception
            // still reaches the caller.
            try {
                // No transaction is started here, so the delete takes effect on its own. A Delete
                // followed by a failing Insert leaves the delete in place.
                returnValue = this.Adapter.DeleteCommand.ExecuteNonQuery();
            }
            finally {
                // Only a connection that was Closed before the call is closed here. A connection
                // the caller opened, for example to run several commands in a row, stays open for
                // them.
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.DeleteCommand.Connection.Close();
                }
            }
            return returnValue;
        }
        
        /// <summary>
        /// Writes one new record from 113 arguments, one per column in INSERT order, and returns
        /// the number of rows inserted. A null argument becomes DBNull, so it stores NULL in that
        /// column unless the database refuses it. Every call reuses the one shared InsertCommand
        /// and its parameter objects. Concurrent calls on the same instance would overwrite each
        /// other's values, so give each thread its own adapter.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(int? SerNo, int? CatNo, string Name, string Size, byte? Colors, byte? SaleDept, byte? VendorNo, byte? QtyBy, int? Divide, int? Round, int? Markup, byte? PriceBy, decimal? MinPrice, byte? Unit, byte? Step, byte? SerStatus, string SerNote, byte? ProdDepID, string SerRemind, string Name2, string DefNote, float? Caliper, int? SortNo, int? DefPlate, int? AutoAdd, int? Multiply, byte? LiftBy, string AskHowMany, byte? WasteBy, byte? TimeBy, float? SetTime, float? ImpHour, byte? CostBy, decimal? CostHr, decimal? WageHr, float? CostOH, int? Markup2, int? Markup3, byte? AdjustBy, float? Bid, float? Rush, float? Spcl, byte? Operator, byte? Tag, byte? SchedBy, int? MinLevel, int? ReOrder, int? InStock, int? OnOrder, string SKU, string UPC, string FSC, int? OptTax, byte? OptCom, byte? OptWO, byte? OptInv, System.DateTime? Modified, int? SetFor1, int? SetTime1, int? SetCost1, int? SetPrice1, int? SetFor2, int? SetTime2, int? SetCost2, int? SetPrice2, int? SetFor3, int? SetTime3, int? SetCost3, int? SetPrice3, int? SetFor4, int? SetTime4, int? SetCost4, int? SetPrice4, int? SetFor5, int? SetTime5, int? SetCost5, int? SetPrice5, int? QBreak1, int? UnitsHr1, int? RunCost1, int? RunPrice1, int? QBreak2, int? UnitsHr2, int? RunCost2, int? RunPrice2, int? QBreak3, int? UnitsHr3, int? RunCost3, int? RunPrice3, int? QBreak4, int? UnitsHr4, int? RunCost4, int? RunPrice4, int? QBreak5, int? UnitsHr5, int? RunCost5, int? RunPrice5, int? QBreak6, int? UnitsHr6, int? RunCost6, int? RunPrice6, int? QBreak7, int? UnitsHr7, int? RunCost7, int? RunPrice7, int? QBreak8, int? UnitsHr8, int? RunCost8, int? RunPrice8, int? QBreak9, int? UnitsHr9, int? RunCost9, int? RunPrice9) {
            // Argument position, parameter index and placeholder position are the same number
            // throughout. Null becomes DBNull.Value because a parameter whose Value is null is
            // treated as having no value at all, not as a database NULL.
            if ((SerNo == null)) {
                this.Adapter.InsertCommand.Parameters[0].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[0].Value = ((object)(SerNo));
            }
            if ((CatNo == null)) {
                this.Adapter.InsertCommand.Parameters[1].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[1].Value = ((object)(CatNo));
            }
            // For strings, only null maps to DBNull. Any other string is sent as given, with its
            // length taken from the value.
            if ((Name == null)) {
                this.Adapter.InsertCommand.Parameters[2].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[2].Value = ((object)(Name));
            }
            if ((Size == null)) {
                this.Adapter.InsertCommand.Parameters[3].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[3].Value = ((object)(Size));
            }
            // A non-null byte? boxes as a plain byte, which matches UnsignedTinyInt. Callers
            // holding an int must convert it first, and an unchecked cast wraps: (byte)300 becomes
            // 44. Range checks therefore belong before this call.
            if ((Colors == null)) {
                this.Adapter.InsertCommand.Parameters[4].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[4].Value = ((object)(Colors));
            }
            if ((SaleDept == null)) {
                this.Adapter.InsertCommand.Parameters[5].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[5].Value = ((object)(SaleDept));
            }
            if ((VendorNo == null)) {
                this.Adapter.InsertCommand.Parameters[6].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[6].Value = ((object)(VendorNo));
            }
            if ((QtyBy == null)) {
                this.Adapter.InsertCommand.Parameters[7].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[7].Value = ((object)(QtyBy));
            }
            // Divide at 8, Round at 9 and Markup at 10 are all int?. Because they share a type,
            // nothing but the index keeps their values apart.
            if ((Divide == null)) {
                this.Adapter.InsertCommand.Parameters[8].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[8].Value = ((object)(Divide));
            }
            if ((Round == null)) {
                this.Adapter.InsertCommand.Parameters[9].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[9].Value = ((object)(Round));
            }
            if ((Markup == null)) {
                this.Adapter.InsertCommand.Parameters[10].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[10].Value = ((object)(Markup));
            }
            if ((PriceBy == null)) {
                this.Adapter.InsertCommand.Parameters[11].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[11].Value = ((object)(PriceBy));
            }
            // decimal? goes to the Currency parameter at index 12. The Integer run and setup
            // prices further down take int?, so the caller converts between the two types itself.
            if ((MinPrice == null)) {
                this.Adapter.InsertCommand.Parameters[12].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[12].Value = ((object)(MinPrice));
            }
            if ((Unit == null)) {
                this.Adapter.InsertCommand.Parameters[13].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[13].Value = ((object)(Unit));
            }
            if ((Step == null)) {
                this.Adapter.InsertCommand.Parameters[14].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[14].Value = ((object)(Step));
            }
            if ((SerStatus == null)) {
                this.Adapter.InsertCommand.Parameters[15].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[15].Value = ((object)(SerStatus));
            }
            if ((SerNote == null)) {
                this.Adapter.InsertCommand.Parameters[16].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[16].Value = ((object)(SerNote));
            }
            if ((ProdDepID == null)) {
                this.Adapter.InsertCommand.Parameters[17].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[17].Value = ((object)(ProdDepID));
            }
            if ((SerRemind == null)) {
                this.Adapter.InsertCommand.Parameters[18].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[18].Value = ((object)(SerRemind));
            }
            if ((Name2 == null)) {
                this.Adapter.InsertCommand.Parameters[19].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[19].Value = ((object)(Name2));
            }
            if ((DefNote == null)) {
                this.Adapter.InsertCommand.Parameters[20].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[20].Value = ((object)(DefNote));
            }
            // float? goes to a Single parameter. A double held by the caller must be narrowed to
            // float first, so 0.123456789 arrives as about 0.12345679.
            if ((Caliper == null)) {
                this.Adapter.InsertCommand.Parameters[21].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[21].Value = ((object)(Caliper));
            }
            if ((SortNo == null)) {
                this.Adapter.InsertCommand.Parameters[22].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[22].Value = ((object)(SortNo));
            }
            if ((DefPlate == null)) {
                this.Adapter.InsertCommand.Parameters[23].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[23].Value = ((object)(DefPlate));
            }
            if ((AutoAdd == null)) {
                this.Adapter.InsertCommand.Parameters[24].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[24].Value = ((object)(AutoAdd));
            }
            if ((Multiply == null)) {
                this.Adapter.InsertCommand.Parameters[25].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[25].Value = ((object)(Multiply));
            }
            if ((LiftBy == null)) {
                this.Adapter.InsertCommand.Parameters[26].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[26].Value = ((object)(LiftBy));
            }
            if ((AskHowMany == null)) {
                this.Adapter.InsertCommand.Parameters[27].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[27].Value = ((object)(AskHowMany));
            }
            if ((WasteBy == null)) {
                this.Adapter.InsertCommand.Parameters[28].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[28].Value = ((object)(WasteBy));
            }
            if ((TimeBy == null)) {
                this.Adapter.InsertCommand.Parameters[29].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[29].Value = ((object)(TimeBy));
            }
            // SetTime at 30 is float?, while SetTime1 at 58 is int?. The names look alike, but the
            // two need different argument types.
            if ((SetTime == null)) {
                this.Adapter.InsertCommand.Parameters[30].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[30].Value = ((object)(SetTime));
            }
            if ((ImpHour == null)) {
                this.Adapter.InsertCommand.Parameters[31].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[31].Value = ((object)(ImpHour));
            }
            if ((CostBy == null)) {
                this.Adapter.InsertCommand.Parameters[32].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[32].Value = ((object)(CostBy));
            }
            if ((CostHr == null)) {
                this.Adapter.InsertCommand.Parameters[33].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[33].Value = ((object)(CostHr));
            }
            // CostHr and WageHr, at 33 and 34, sit between the byte CostBy at 32 and the Single
            // CostOH at 35. Where neighbouring slots differ in type, a slipped index usually fails
            // with a conversion error; where they share a type, it does not.
            if ((WageHr == null)) {
                this.Adapter.InsertCommand.Parameters[34].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[34].Value = ((object)(WageHr));
            }
            if ((CostOH == null)) {
                this.Adapter.InsertCommand.Parameters[35].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[35].Value = ((object)(CostOH));
            }
            // Markup2 and Markup3 are neighbouring Integer parameters at 36 and 37. An index
            // mix-up between them raises no error, since both accept any int; the two values would
            // simply trade places in the stored row.
            if ((Markup2 == null)) {
                this.Adapter.InsertCommand.Parameters[36].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[36].Value = ((object)(Markup2));
            }
            if ((Markup3 == null)) {
                this.Adapter.InsertCommand.Parameters[37].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[37].Value = ((object)(Markup3));
            }
            if ((AdjustBy == null)) {
                this.Adapter.InsertCommand.Parameters[38].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[38].Value = ((object)(AdjustBy));
            }
            if ((Bid == null)) {
                this.Adapter.InsertCommand.Parameters[39].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[39].Value = ((object)(Bid));
            }
            if ((Rush == null)) {
                this.Adapter.InsertCommand.Parameters[40].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[40].Value = ((object)(Rush));
            }
            if ((Spcl == null)) {
                this.Adapter.InsertCommand.Parameters[41].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[41].Value = ((object)(Spcl));
            }
            if ((Operator == null)) {
                this.Adapter.InsertCommand.Parameters[42].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[42].Value = ((object)(Operator));
            }
            if ((Tag == null)) {
                this.Adapter.InsertCommand.Parameters[43].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[43].Value = ((object)(Tag));
            }
            if ((SchedBy == null)) {
                this.Adapter.InsertCommand.Parameters[44].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[44].Value = ((object)(SchedBy));
            }
            // Stock counts at 45 to 48 are written exactly as passed. Nothing here keeps InStock
            // or OnOrder at or above zero or relates them to MinLevel or ReOrder.
            if ((MinLevel == null)) {
                this.Adapter.InsertCommand.Parameters[45].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[45].Value = ((object)(MinLevel));
            }
            if ((ReOrder == null)) {
                this.Adapter.InsertCommand.Parameters[46].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[46].Value = ((object)(ReOrder));
            }
            if ((InStock == null)) {
                this.Adapter.InsertCommand.Parameters[47].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[47].Value = ((object)(InStock));
            }
            if ((OnOrder == null)) {
                this.Adapter.InsertCommand.Parameters[48].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[48].Value = ((object)(OnOrder));
            }
            // SKU, UPC and FSC, at 49 to 51, are passed through with no length or format check.
            // Any rules for these codes must be applied by the caller.
            if ((SKU == null)) {
                this.Adapter.InsertCommand.Parameters[49].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[49].Value = ((object)(SKU));
            }
            if ((UPC == null)) {
                this.Adapter.InsertCommand.Parameters[50].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[50].Value = ((object)(UPC));
            }
            if ((FSC == null)) {
                this.Adapter.InsertCommand.Parameters[51].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[51].Value = ((object)(FSC));
            }
            // OptTax at 52 takes int?, while OptCom, OptWO and OptInv at 53 to 55 take byte?,
            // matching their parameter types.
            if ((OptTax == null)) {
                this.Adapter.InsertCommand.Parameters[52].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[52].Value = ((object)(OptTax));
            }
            if ((OptCom == null)) {
                this.Adapter.InsertCommand.Parameters[53].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[53].Value = ((object)(OptCom));
            }
            if ((OptWO == null)) {
                this.Adapter.InsertCommand.Parameters[54].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[54].Value = ((object)(OptWO));
            }
            if ((OptInv == null)) {
                this.Adapter.InsertCommand.Parameters[55].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[55].Value = ((object)(OptInv));
            }
            // Passing null stores NULL, not the current time; no modification time is stamped
            // automatically here.
            if ((Modified == null)) {
                this.Adapter.InsertCommand.Parameters[56].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[56].Value = ((object)(Modified));
            }
            // All twenty setup-tier arguments are int? and go to Integer parameters, so the caller
            // has to convert any fractional time, cost or price before this call. Tier 1 starts at
            // index 57.
            if ((SetFor1 == null)) {
                this.Adapter.InsertCommand.Parameters[57].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[57].Value = ((object)(SetFor1));
            }
            if ((SetTime1 == null)) {
                this.Adapter.InsertCommand.Parameters[58].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[58].Value = ((object)(SetTime1));
            }
            if ((SetCost1 == null)) {
                this.Adapter.InsertCommand.Parameters[59].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[59].Value = ((object)(SetCost1));
            }
            if ((SetPrice1 == null)) {
                this.Adapter.InsertCommand.Parameters[60].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[60].Value = ((object)(SetPrice1));
            }
            if ((SetFor2 == null)) {
                this.Adapter.InsertCommand.Parameters[61].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[61].Value = ((object)(SetFor2));
            }
            if ((SetTime2 == null)) {
                this.Adapter.InsertCommand.Parameters[62].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[62].Value = ((object)(SetTime2));
            }
            if ((SetCost2 == null)) {
                this.Adapter.InsertCommand.Parameters[63].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[63].Value = ((object)(SetCost2));
            }
            if ((SetPrice2 == null)) {
                this.Adapter.InsertCommand.Parameters[64].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[64].Value = ((object)(SetPrice2));
            }
            // Third tier: 57 + 4 × 2 = 65 for SetFor3, up to 68 for SetPrice3.
            if ((SetFor3 == null)) {
                this.Adapter.InsertCommand.Parameters[65].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[65].Value = ((object)(SetFor3));
            }
            if ((SetTime3 == null)) {
                this.Adapter.InsertCommand.Parameters[66].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[66].Value = ((object)(SetTime3));
            }
            if ((SetCost3 == null)) {
                this.Adapter.InsertCommand.Parameters[67].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[67].Value = ((object)(SetCost3));
            }
            if ((SetPrice3 == null)) {
                this.Adapter.InsertCommand.Parameters[68].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[68].Value = ((object)(SetPrice3));
            }
            if ((SetFor4 == null)) {
                this.Adapter.InsertCommand.Parameters[69].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[69].Value = ((object)(SetFor4));
            }
            if ((SetTime4 == null)) {
                this.Adapter.InsertCommand.Parameters[70].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[70].Value = ((object)(SetTime4));
            }
            if ((SetCost4 == null)) {
                this.Adapter.InsertCommand.Parameters[71].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[71].Value = ((object)(SetCost4));
            }
            if ((SetPrice4 == null)) {
                this.Adapter.InsertCommand.Parameters[72].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[72].Value = ((object)(SetPrice4));
            }
            // The fifth and last setup tier sits at 73 to 76. The quantity breaks start at 77, so
            // the two blocks meet with no gap.
            if ((SetFor5 == null)) {
                this.Adapter.InsertCommand.Parameters[73].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[73].Value = ((object)(SetFor5));
            }
            if ((SetTime5 == null)) {
                this.Adapter.InsertCommand.Parameters[74].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[74].Value = ((object)(SetTime5));
            }
            if ((SetCost5 == null)) {
                this.Adapter.InsertCommand.Parameters[75].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[75].Value = ((object)(SetCost5));
            }
            if ((SetPrice5 == null)) {
                this.Adapter.InsertCommand.Parameters[76].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[76].Value = ((object)(SetPrice5));
            }
            // Quantity breaks start at 77. Break n's QBreak sits at 77 + 4(n − 1), which gives 81,
            // 85, 89, 93, 97, 101, 105 and 109 for breaks 2 to 9.
            if ((QBreak1 == null)) {
                this.Adapter.InsertCommand.Parameters[77].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[77].Value = ((object)(QBreak1));
            }
            if ((UnitsHr1 == null)) {
                this.Adapter.InsertCommand.Parameters[78].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[78].Value = ((object)(UnitsHr1));
            }
            if ((RunCost1 == null)) {
                this.Adapter.InsertCommand.Parameters[79].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[79].Value = ((object)(RunCost1));
            }
            if ((RunPrice1 == null)) {
                this.Adapter.InsertCommand.Parameters[80].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[80].Value = ((object)(RunPrice1));
            }
            if ((QBreak2 == null)) {
                this.Adapter.InsertCommand.Parameters[81].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[81].Value = ((object)(QBreak2));
            }
            if ((UnitsHr2 == null)) {
                this.Adapter.InsertCommand.Parameters[82].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[82].Value = ((object)(UnitsHr2));
            }
            if ((RunCost2 == null)) {
                this.Adapter.InsertCommand.Parameters[83].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[83].Value = ((object)(RunCost2));
            }
            if ((RunPrice2 == null)) {
                this.Adapter.InsertCommand.Parameters[84].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[84].Value = ((object)(RunPrice2));
            }
            // Nothing here checks that break quantities rise from one break to the next, or that
            // unused breaks are null; every value is stored exactly as passed.
            if ((QBreak3 == null)) {
                this.Adapter.InsertCommand.Parameters[85].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[85].Value = ((object)(QBreak3));
            }
            if ((UnitsHr3 == null)) {
                this.Adapter.InsertCommand.Parameters[86].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[86].Value = ((object)(UnitsHr3));
            }
            if ((RunCost3 == null)) {
                this.Adapter.InsertCommand.Parameters[87].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[87].Value = ((object)(RunCost3));
            }
            if ((RunPrice3 == null)) {
                this.Adapter.InsertCommand.Parameters[88].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[88].Value = ((object)(RunPrice3));
            }
            if ((QBreak4 == null)) {
                this.Adapter.InsertCommand.Parameters[89].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[89].Value = ((object)(QBreak4));
            }
            if ((UnitsHr4 == null)) {
                this.Adapter.InsertCommand.Parameters[90].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[90].Value = ((object)(UnitsHr4));
            }
            if ((RunCost4 == null)) {
                this.Adapter.InsertCommand.Parameters[91].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[91].Value = ((object)(RunCost4));
            }
            if ((RunPrice4 == null)) {
                this.Adapter.InsertCommand.Parameters[92].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[92].Value = ((object)(RunPrice4));
            }
            // Break 5 covers 93 to 96. Its RunCost and RunPrice are Integer while MinPrice at 12
            // is Currency, so run amounts and the minimum price are stored in different number
            // types.
            if ((QBreak5 == null)) {
                this.Adapter.InsertCommand.Parameters[93].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[93].Value = ((object)(QBreak5));
            }
            if ((UnitsHr5 == null)) {
                this.Adapter.InsertCommand.Parameters[94].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[94].Value = ((object)(UnitsHr5));
            }
            if ((RunCost5 == null)) {
                this.Adapter.InsertCommand.Parameters[95].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[95].Value = ((object)(RunCost5));
            }
            if ((RunPrice5 == null)) {
                this.Adapter.InsertCommand.Parameters[96].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[96].Value = ((object)(RunPrice5));
            }
            // Break 6 begins at 77 + 4 × 5 = 97 and runs to RunPrice6 at 100.
            if ((QBreak6 == null)) {
                this.Adapter.InsertCommand.Parameters[97].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[97].Value = ((object)(QBreak6));
            }
            if ((UnitsHr6 == null)) {
                this.Adapter.InsertCommand.Parameters[98].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[98].Value = ((object)(UnitsHr6));
            }
            if ((RunCost6 == null)) {
                this.Adapter.InsertCommand.Parameters[99].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[99].Value = ((object)(RunCost6));
            }
            if ((RunPrice6 == null)) {
                this.Adapter.InsertCommand.Parameters[100].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[100].Value = ((object)(RunPrice6));
            }
            // Breaks 7 to 9 repeat the pattern above, with the index stepping by four. Adding or
            // removing a column anywhere earlier would shift every index from that point on, these
            // included, in both this method and the UPDATE's.
            if ((QBreak7 == null)) {
                this.Adapter.InsertCommand.Parameters[101].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[101].Value = ((object)(QBreak7));
            }
            if ((UnitsHr7 == null)) {
                this.Adapter.InsertCommand.Parameters[102].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[102].Value = ((object)(UnitsHr7));
            }
            if ((RunCost7 == null)) {
                this.Adapter.InsertCommand.Parameters[103].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[103].Value = ((object)(RunCost7));
            }
            if ((RunPrice7 == null)) {
                this.Adapter.InsertCommand.Parameters[104].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[104].Value = ((object)(RunPrice7));
            }
            // Break 8 covers 105 to 108.
            if ((QBreak8 == null)) {
                this.Adapter.InsertCommand.Parameters[105].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[105].Value = ((object)(QBreak8));
            }
            if ((UnitsHr8 == null)) {
                this.Adapter.InsertCommand.Parameters[106].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[106].Value = ((object)(UnitsHr8));
            }
            if ((RunCost8 == null)) {
                this.Adapter.InsertCommand.Parameters[107].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[107].Value = ((object)(RunCost8));
            }
            if ((RunPrice8 == null)) {
                this.Adapter.InsertCommand.Parameters[108].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[108].Value = ((object)(RunPrice8));
            }
            // Break 9 is the last group, at 109 to 112.
            if ((QBreak9 == null)) {
                this.Adapter.InsertCommand.Parameters[109].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[109].Value = ((object)(QBreak9));
            }
            if ((UnitsHr9 == null)) {
                this.Adapter.InsertCommand.Parameters[110].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[110].Value = ((object)(UnitsHr9));
            }
            if ((RunCost9 == null)) {
                this.Adapter.InsertCommand.Parameters[111].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[111].Value = ((object)(RunCost9));
            }
            // Index 112 is the last parameter, the 113th placeholder. Every slot has been written
            // by now, so no value from an earlier call carries over into this insert.
            if ((RunPrice9 == null)) {
                this.Adapter.InsertCommand.Parameters[112].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[112].Value = ((object)(RunPrice9));
            }
            // Same open-if-closed pattern as Delete: the state is saved first so the finally block
            // closes only what this method opened.
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.InsertCommand.Connection.State;
            if (((this.Adapter.InsertCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.InsertCommand.Connection.Open();
            }
            int returnValue;
            try {
                // Returns the affected-row count, 1 for a successful single-row insert. A database
                // refusal, such as a duplicate SerNo where the table enforces unique keys,
                // surfaces as an OleDbException from this call, not as a return of 0.
                returnValue = this.Adapter.InsertCommand.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.InsertCommand.Connection.Close();
                }
            }
            return returnValue;
        }
        
        /// <summary>
        /// Rewrites every column of the record whose SerNo equals Original_SerNo and returns the
        /// number of rows changed. SerNo and Original_SerNo are separate, so this overload can
        /// renumber a record: SerNo 125 with Original_SerNo 120 moves record 120 to key 125. All
        /// 113 values are always written, so null for any field sets it to NULL instead of leaving
        /// it unchanged.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Update, true)]
        public virtual int Update(
                    int? SerNo, int? CatNo, string Name, string Size, byte? Colors, byte? SaleDept, byte? VendorNo, byte? QtyBy, int? Divide, int? Round, int? Markup, byte? PriceBy, decimal? MinPrice, byte? Unit, byte? Step, byte? SerStatus, string SerNote, byte? ProdDepID, string SerRemind, string Name2, string DefNote, float? Caliper, int? SortNo, int? DefPlate, int? AutoAdd, int? Multiply, byte? LiftBy, string AskHowMany, byte? WasteBy, byte? TimeBy, float? SetTime, float? ImpHour, byte? CostBy, decimal? CostHr, decimal? WageHr, float? CostOH, int? Markup2, int? Markup3, byte? AdjustBy, float? Bid, float? Rush, float? Spcl, byte? Operator, byte? Tag, byte? SchedBy, int? MinLevel, int? ReOrder, int? InStock, int? OnOrder, string SKU, string UPC, string FSC, int? OptTax, byte? OptCom, byte? OptWO, byte? OptInv, System.DateTime? Modified, int? SetFor1, int? SetTime1, int? SetCost1, int? SetPrice1, int? SetFor2, int? SetTime2, int? SetCost2, int? SetPrice2, int? SetFor3, int? SetTime3, int? SetCost3, int? SetPrice3, int? SetFor4, int? SetTime4, int? SetCost4, int? SetPrice4, int? SetFor5, int? SetTime5, int? SetCost5, int? SetPrice5, int? QBreak1, int? UnitsHr1, int? RunCost1, int? RunPrice1, int? QBreak2, int? UnitsHr2, int? RunCost2, int? RunPrice2, int? QBreak3, int? UnitsHr3, int? RunCost3, int? RunPrice3, int? QBreak4, int? UnitsHr4, int? RunCost4, int? RunPrice4, int? QBreak5, int? UnitsHr5, int? RunCost5, int? RunPrice5, int? QBreak6, int? UnitsHr6, int? RunCost6, int? RunPrice6, int? QBreak7, int? UnitsHr7, int? RunCost7, int? RunPrice7, int? QBreak8, int? UnitsHr8, int? RunCost8, int? RunPrice8, int? QBreak9, int? UnitsHr9, int? RunCost9, int? RunPrice9, int? Original_SerNo) {
            // SET values go to indices 0 to 112 just as in Insert, so the same arithmetic holds:
            // setup tier n starts at 57 + 4(n − 1) and break n at 77 + 4(n − 1).
            if ((SerNo == null)) {
                this.Adapter.UpdateCommand.Parameters[0].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[0].Value = ((object)(SerNo));
            }
            if ((CatNo == null)) {
                this.Adapter.UpdateCommand.Parameters[1].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[1].Value = ((object)(CatNo));
            }
            // Null clears the stored Name. To keep a field unchanged, the caller has to pass its
            // current value back in.
            if ((Name == null)) {
                this.Adapter.UpdateCommand.Parameters[2].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[2].Value = ((object)(Name));
            }
            if ((Size == null)) {
                this.Adapter.UpdateCommand.Parameters[3].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[3].Value = ((object)(Size));
            }
            // byte? values go to the same UnsignedTinyInt slots as in Insert. Values outside 0 to
            // 255 must be handled before the call.
            if ((Colors == null)) {
                this.Adapter.UpdateCommand.Parameters[4].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[4].Value = ((object)(Colors));
            }
            if ((SaleDept == null)) {
                this.Adapter.UpdateCommand.Parameters[5].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[5].Value = ((object)(SaleDept));
            }
            if ((VendorNo == null)) {
                this.Adapter.UpdateCommand.Parameters[6].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[6].Value = ((object)(VendorNo));
            }
            if ((QtyBy == null)) {
                this.Adapter.UpdateCommand.Parameters[7].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[7].Value = ((object)(QtyBy));
            }
            if ((Divide == null)) {
                this.Adapter.UpdateCommand.Parameters[8].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[8].Value = ((object)(Divide));
            }
            if ((Round == null)) {
                this.Adapter.UpdateCommand.Parameters[9].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[9].Value = ((object)(Round));
            }
            if ((Markup == null)) {
                this.Adapter.UpdateCommand.Parameters[10].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[10].Value = ((object)(Markup));
            }
            if ((PriceBy == null)) {
                this.Adapter.UpdateCommand.Parameters[11].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[11].Value = ((object)(PriceBy));
            }
            // MinPrice uses index 12 and the Currency type in both commands, so a value that
            // inserts cleanly also updates the same way.
            if ((MinPrice == null)) {
                this.Adapter.UpdateCommand.Parameters[12].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[12].Value = ((object)(MinPrice));
            }
            if ((Unit == null)) {
                this.Adapter.UpdateCommand.Parameters[13].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[13].Value = ((object)(Unit));
            }
            if ((Step == null)) {
                this.Adapter.UpdateCommand.Parameters[14].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[14].Value = ((object)(Step));
            }
            if ((SerStatus == null)) {
                this.Adapter.UpdateCommand.Parameters[15].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[15].Value = ((object)(SerStatus));
            }
            if ((SerNote == null)) {
                this.Adapter.UpdateCommand.Parameters[16].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[16].Value = ((object)(SerNote));
            }
            if ((ProdDepID == null)) {
                this.Adapter.UpdateCommand.Parameters[17].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[17].Value = ((object)(ProdDepID));
            }
            if ((SerRemind == null)) {
                this.Adapter.UpdateCommand.Parameters[18].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[18].Value = ((object)(SerRemind));
            }
            if ((Name2 == null)) {
                this.Adapter.UpdateCommand.Parameters[19].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[19].Value = ((object)(Name2));
            }
            if ((DefNote == null)) {
                this.Adapter.UpdateCommand.Parameters[20].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[20].Value = ((object)(DefNote));
            }
            // float? Caliper goes to the Single parameter at 21, with the same narrowing to about
            // seven digits as in Insert.
            if ((Caliper == null)) {
                this.Adapter.UpdateCommand.Parameters[21].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[21].Value = ((object)(Caliper));
            }
            if ((SortNo == null)) {
                this.Adapter.UpdateCommand.Parameters[22].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[22].Value = ((object)(SortNo));
            }
            if ((DefPlate == null)) {
                this.Adapter.UpdateCommand.Parameters[23].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[23].Value = ((object)(DefPlate));
            }
            if ((AutoAdd == null)) {
                this.Adapter.UpdateCommand.Parameters[24].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[24].Value = ((object)(AutoAdd));
            }
            if ((Multiply == null)) {
                this.Adapter.UpdateCommand.Parameters[25].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[25].Value = ((object)(Multiply));
            }
            if ((LiftBy == null)) {
                this.Adapter.UpdateCommand.Parameters[26].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[26].Value = ((object)(LiftBy));
            }
            if ((AskHowMany == null)) {
                this.Adapter.UpdateCommand.Parameters[27].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[27].Value = ((object)(AskHowMany));
            }
            if ((WasteBy == null)) {
                this.Adapter.UpdateCommand.Parameters[28].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[28].Value = ((object)(WasteBy));
            }
            if ((TimeBy == null)) {
                this.Adapter.UpdateCommand.Parameters[29].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[29].Value = ((object)(TimeBy));
            }
            if ((SetTime == null)) {
                this.Adapter.UpdateCommand.Parameters[30].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[30].Value = ((object)(SetTime));
            }
            if ((ImpHour == null)) {
                this.Adapter.UpdateCommand.Parameters[31].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[31].Value = ((object)(ImpHour));
            }
            if ((CostBy == null)) {
                this.Adapter.UpdateCommand.Parameters[32].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[32].Value = ((object)(CostBy));
            }
            if ((CostHr == null)) {
                this.Adapter.UpdateCommand.Parameters[33].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[33].Value = ((object)(CostHr));
            }
            if ((WageHr == null)) {
                this.Adapter.UpdateCommand.Parameters[34].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[34].Value = ((object)(WageHr));
            }
            if ((CostOH == null)) {
                this.Adapter.UpdateCommand.Parameters[35].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[35].Value = ((object)(CostOH));
            }
            if ((Markup2 == null)) {
                this.Adapter.UpdateCommand.Parameters[36].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[36].Value = ((object)(Markup2));
            }
            if ((Markup3 == null)) {
                this.Adapter.UpdateCommand.Parameters[37].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[37].Value = ((object)(Markup3));
            }
            if ((AdjustBy == null)) {
                this.Adapter.UpdateCommand.Parameters[38].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[38].Value = ((object)(AdjustBy));
            }
            if ((Bid == null)) {
                this.Adapter.UpdateCommand.Parameters[39].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[39].Value = ((object)(Bid));
            }
            if ((Rush == null)) {
                this.Adapter.UpdateCommand.Parameters[40].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[40].Value = ((object)(Rush));
            }
            if ((Spcl == null)) {
                this.Adapter.UpdateCommand.Parameters[41].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[41].Value = ((object)(Spcl));
            }
            if ((Operator == null)) {
                this.Adapter.UpdateCommand.Parameters[42].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[42].Value = ((object)(Operator));
            }
            if ((Tag == null)) {
                this.Adapter.UpdateCommand.Parameters[43].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[43].Value = ((object)(Tag));
            }
            if ((SchedBy == null)) {
                this.Adapter.UpdateCommand.Parameters[44].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[44].Value = ((object)(SchedBy));
            }
            // Stock counts are overwritten with whatever is passed. Only the key is compared, so
            // an update of some other field that carries a stale InStock read earlier rolls back
            // any stock change made in between.
            if ((MinLevel == null)) {
                this.Adapter.UpdateCommand.Parameters[45].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[45].Value = ((object)(MinLevel));
            }
            if ((ReOrder == null)) {
                this.Adapter.UpdateCommand.Parameters[46].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[46].Value = ((object)(ReOrder));
            }
            if ((InStock == null)) {
                this.Adapter.UpdateCommand.Parameters[47].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[47].Value = ((object)(InStock));
            }
            if ((OnOrder == null)) {
                this.Adapter.UpdateCommand.Parameters[48].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[48].Value = ((object)(OnOrder));
            }
            if ((SKU == null)) {
                this.Adapter.UpdateCommand.Parameters[49].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[49].Value = ((object)(SKU));
            }
            if ((UPC == null)) {
                this.Adapter.UpdateCommand.Parameters[50].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[50].Value = ((object)(UPC));
            }
            if ((FSC == null)) {
                this.Adapter.UpdateCommand.Parameters[51].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[51].Value = ((object)(FSC));
            }
            if ((OptTax == null)) {
                this.Adapter.UpdateCommand.Parameters[52].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[52].Value = ((object)(OptTax));
            }
            if ((OptCom == null)) {
                this.Adapter.UpdateCommand.Parameters[53].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[53].Value = ((object)(OptCom));
            }
            if ((OptWO == null)) {
                this.Adapter.UpdateCommand.Parameters[54].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[54].Value = ((object)(OptWO));
            }
            if ((OptInv == null)) {
                this.Adapter.UpdateCommand.Parameters[55].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[55].Value = ((object)(OptInv));
            }
            // Modified is written like any other column. Null clears it, and it changes only when
            // the caller passes a value.
            if ((Modified == null)) {
                this.Adapter.UpdateCommand.Parameters[56].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[56].Value = ((object)(Modified));
            }
            // Setup-tier arguments take the same indices as in Insert, 57 to 76.
            if ((SetFor1 == null)) {
                this.Adapter.UpdateCommand.Parameters[57].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[57].Value = ((object)(SetFor1));
            }
            if ((SetTime1 == null)) {
                this.Adapter.UpdateCommand.Parameters[58].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[58].Value = ((object)(SetTime1));
            }
            if ((SetCost1 == null)) {
                this.Adapter.UpdateCommand.Parameters[59].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[59].Value = ((object)(SetCost1));
            }
            if ((SetPrice1 == null)) {
                this.Adapter.UpdateCommand.Parameters[60].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[60].Value = ((object)(SetPrice1));
            }
            if ((SetFor2 == null)) {
                this.Adapter.UpdateCommand.Parameters[61].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[61].Value = ((object)(SetFor2));
            }
            if ((SetTime2 == null)) {
                this.Adapter.UpdateCommand.Parameters[62].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[62].Value = ((object)(SetTime2));
            }
            if ((SetCost2 == null)) {
                this.Adapter.UpdateCommand.Parameters[63].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[63].Value = ((object)(SetCost2));
            }
            if ((SetPrice2 == null)) {
                this.Adapter.UpdateCommand.Parameters[64].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[64].Value = ((object)(SetPrice2));
            }
            // Tier 3 covers 65 to 68 here, as in Insert.
            if ((SetFor3 == null)) {
                this.Adapter.UpdateCommand.Parameters[65].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[65].Value = ((object)(SetFor3));
            }
            if ((SetTime3 == null)) {
                this.Adapter.UpdateCommand.Parameters[66].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[66].Value = ((object)(SetTime3));
            }
            if ((SetCost3 == null)) {
                this.Adapter.UpdateCommand.Parameters[67].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[67].Value = ((object)(SetCost3));
            }
            if ((SetPrice3 == null)) {
                this.Adapter.UpdateCommand.Parameters[68].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[68].Value = ((object)(SetPrice3));
            }
            if ((SetFor4 == null)) {
                this.Adapter.UpdateCommand.Parameters[69].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[69].Value = ((object)(SetFor4));
            }
            if ((SetTime4 == null)) {
                this.Adapter.UpdateCommand.Parameters[70].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[70].Value = ((object)(SetTime4));
            }
            if ((SetCost4 == null)) {
                this.Adapter.UpdateCommand.Parameters[71].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[71].Value = ((object)(SetCost4));
            }
            if ((SetPrice4 == null)) {
                this.Adapter.UpdateCommand.Parameters[72].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[72].Value = ((object)(SetPrice4));
            }
            // Tier 5, at 73 to 76, closes the setup block.
            if ((SetFor5 == null)) {
                this.Adapter.UpdateCommand.Parameters[73].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[73].Value = ((object)(SetFor5));
            }
            if ((SetTime5 == null)) {
                this.Adapter.UpdateCommand.Parameters[74].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[74].Value = ((object)(SetTime5));
            }
            if ((SetCost5 == null)) {
                this.Adapter.UpdateCommand.Parameters[75].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[75].Value = ((object)(SetCost5));
            }
            if ((SetPrice5 == null)) {
                this.Adapter.UpdateCommand.Parameters[76].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[76].Value = ((object)(SetPrice5));
            }
            // The quantity-break block covers 77 to 112. Break n's QBreak sits at 77 + 4(n − 1),
            // so QBreak4 goes to 89.
            if ((QBreak1 == null)) {
                this.Adapter.UpdateCommand.Parameters[77].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[77].Value = ((object)(QBreak1));
            }
            if ((UnitsHr1 == null)) {
                this.Adapter.UpdateCommand.Parameters[78].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[78].Value = ((object)(UnitsHr1));
            }
            if ((RunCost1 == null)) {
                this.Adapter.UpdateCommand.Parameters[79].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[79].Value = ((object)(RunCost1));
            }
            if ((RunPrice1 == null)) {
                this.Adapter.UpdateCommand.Parameters[80].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[80].Value = ((object)(RunPrice1));
            }
            if ((QBreak2 == null)) {
                this.Adapter.UpdateCommand.Parameters[81].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[81].Value = ((object)(QBreak2));
            }
            if ((UnitsHr2 == null)) {
                this.Adapter.UpdateCommand.Parameters[82].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[82].Value = ((object)(UnitsHr2));
            }
            if ((RunCost2 == null)) {
                this.Adapter.UpdateCommand.Parameters[83].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[83].Value = ((object)(RunCost2));
            }
            if ((RunPrice2 == null)) {
                this.Adapter.UpdateCommand.Parameters[84].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[84].Value = ((object)(RunPrice2));
            }
            // Break 3 covers 85 to 88.
            if ((QBreak3 == null)) {
                this.Adapter.UpdateCommand.Parameters[85].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[85].Value = ((object)(QBreak3));
            }
            if ((UnitsHr3 == null)) {
                this.Adapter.UpdateCommand.Parameters[86].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[86].Value = ((object)(UnitsHr3));
            }
            if ((RunCost3 == null)) {
                this.Adapter.UpdateCommand.Parameters[87].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[87].Value = ((object)(RunCost3));
            }
            if ((RunPrice3 == null)) {
                this.Adapter.UpdateCommand.Parameters[88].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[88].Value = ((object)(RunPrice3));
            }
            if ((QBreak4 == null)) {
                this.Adapter.UpdateCommand.Parameters[89].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[89].Value = ((object)(QBreak4));
            }
            if ((UnitsHr4 == null)) {
                this.Adapter.UpdateCommand.Parameters[90].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[90].Value = ((object)(UnitsHr4));
            }
            if ((RunCost4 == null)) {
                this.Adapter.UpdateCommand.Parameters[91].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[91].Value = ((object)(RunCost4));
            }
            if ((RunPrice4 == null)) {
                this.Adapter.UpdateCommand.Parameters[92].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[92].Value = ((object)(RunPrice4));
            }
            // Break 5 covers 93 to 96. Every slot in this block is Integer, so an index typo here
            // would store a value in the wrong column without any error.
            if ((QBreak5 == null)) {
                this.Adapter.UpdateCommand.Parameters[93].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[93].Value = ((object)(QBreak5));
            }
            if ((UnitsHr5 == null)) {
                this.Adapter.UpdateCommand.Parameters[94].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[94].Value = ((object)(UnitsHr5));
            }
            if ((RunCost5 == null)) {
                this.Adapter.UpdateCommand.Parameters[95].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[95].Value = ((object)(RunCost5));
            }
            if ((RunPrice5 == null)) {
                this.Adapter.UpdateCommand.Parameters[96].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[96].Value = ((object)(RunPrice5));
            }
            if ((QBreak6 == null)) {
                this.Adapter.UpdateCommand.Parameters[97].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[97].Value = ((object)(QBreak6));
            }
            if ((UnitsHr6 == null)) {
                this.Adapter.UpdateCommand.Parameters[98].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[98].Value = ((object)(UnitsHr6));
            }
            if ((RunCost6 == null)) {
                this.Adapter.UpdateCommand.Parameters[99].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[99].Value = ((object)(RunCost6));
            }
            if ((RunPrice6 == null)) {
                this.Adapter.UpdateCommand.Parameters[100].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[100].Value = ((object)(RunPrice6));
            }
            // Break 7 covers 101 to 104.
            if ((QBreak7 == null)) {
                this.Adapter.UpdateCommand.Parameters[101].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[101].Value = ((object)(QBreak7));
            }
            if ((UnitsHr7 == null)) {
                this.Adapter.UpdateCommand.Parameters[102].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[102].Value = ((object)(UnitsHr7));
            }
            if ((RunCost7 == null)) {
                this.Adapter.UpdateCommand.Parameters[103].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[103].Value = ((object)(RunCost7));
            }
            if ((RunPrice7 == null)) {
                this.Adapter.UpdateCommand.Parameters[104].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[104].Value = ((object)(RunPrice7));
            }
            if ((QBreak8 == null)) {
                this.Adapter.UpdateCommand.Parameters[105].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[105].Value = ((object)(QBreak8));
            }
            if ((UnitsHr8 == null)) {
                this.Adapter.UpdateCommand.Parameters[106].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[106].Value = ((object)(UnitsHr8));
            }
            if ((RunCost8 == null)) {
                this.Adapter.UpdateCommand.Parameters[107].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[107].Value = ((object)(RunCost8));
            }
            if ((RunPrice8 == null)) {
                this.Adapter.UpdateCommand.Parameters[108].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[108].Value = ((object)(RunPrice8));
            }
            // Break 9, at 109 to 112, ends the SET list; the next parameter belongs to the WHERE
            // clause.
            if ((QBreak9 == null)) {
                this.Adapter.UpdateCommand.Parameters[109].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[109].Value = ((object)(QBreak9));
            }
            if ((UnitsHr9 == null)) {
                this.Adapter.UpdateCommand.Parameters[110].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[110].Value = ((object)(UnitsHr9));
            }
            if ((RunCost9 == null)) {
                this.Adapter.UpdateCommand.Parameters[111].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[111].Value = ((object)(RunCost9));
            }
            if ((RunPrice9 == null)) {
                this.Adapter.UpdateCommand.Parameters[112].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[112].Value = ((object)(RunPrice9));
            }
            // Index 113 is the WHERE value. A null key matches no row, because an equality test
            // against NULL is never true, so nothing changes and the method returns 0.
            if ((Original_SerNo == null)) {
                this.Adapter.UpdateCommand.Parameters[113].Value = ((object)(global::System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[113].Value = ((object)(Original_SerNo));
            }
            // Opens only if closed and closes only if it opened, as in Insert and Delete.
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.UpdateCommand.Connection.State;
            if (((this.Adapter.UpdateCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.UpdateCommand.Connection.Open();
            }
            int returnValue;
            try {
                // Returns 1 when a record with Original_SerNo exists and 0 when none does. Unlike
                // batch Update, a 0 raises no error, so the caller must check it to learn that
                // nothing was saved. A new SerNo that clashes with another record's key fails here
                // if the table enforces unique keys.
                returnValue = this.Adapter.UpdateCommand.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.UpdateCommand.Connection.Close();
                }
            }
            return returnValue;
        }
        
        /// <summary>
        /// Updates a record without changing its key. There is no separate SerNo argument, and the
        /// call forwards Original_SerNo into the SerNo slot of the full overload. For example,
        /// passing CatNo 7 and Original_SerNo 120 rewrites record 120 with CatNo 7 and keeps SerNo
        /// at 120. The two overloads differ by one parameter, so C# overload resolution picks
        /// between them by argument count.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Update, true)]
        public virtual int Update(
                    int? CatNo, string Name, string Size, byte? Colors, byte? SaleDept, byte? VendorNo, byte? QtyBy, int? Divide, int? Round, int? Markup, byte? PriceBy, decimal? MinPrice, byte? Unit, byte? Step, byte? SerStatus, string SerNote, byte? ProdDepID, string SerRemind, string Name2, string DefNote, float? Caliper, int? SortNo, int? DefPlate, int? AutoAdd, int? Multiply, byte? LiftBy, string AskHowMany, byte? WasteBy, byte? TimeBy, float? SetTime, float? ImpHour, byte? CostBy, decimal? CostHr, decimal? WageHr, float? CostOH, int? Markup2, int? Markup3, byte? AdjustBy, float? Bid, float? Rush, float? Spcl, byte? Operator, byte? Tag, byte? SchedBy, int? MinLevel, int? ReOrder, int? InStock, int? OnOrder, string SKU, string UPC, string FSC, int? OptTax, byte? OptCom, byte? OptWO, byte? OptInv, System.DateTime? Modified, int? SetFor1, int? SetTime1, int? SetCost1, int? SetPrice1, int? SetFor2, int? SetTime2, int? SetCost2, int? SetPrice2, int? SetFor3, int? SetTime3, int? SetCost3, int? SetPrice3, int? SetFor4, int? SetTime4, int? SetCost4, int? SetPrice4, int? SetFor5, int? SetTime5, int? SetCost5, int? SetPrice5, int? QBreak1, int? UnitsHr1, int? RunCost1, int? RunPrice1, int? QBreak2, int? UnitsHr2, int? RunCost2, int? RunPrice2, int? QBreak3, int? UnitsHr3, int? RunCost3, int? RunPrice3, int? QBreak4, int? UnitsHr4, int? RunCost4, int? RunPrice4, int? QBreak5, int? UnitsHr5, int? RunCost5, int? RunPrice5, int? QBreak6, int? UnitsHr6, int? RunCost6, int? RunPrice6, int? QBreak7, int? UnitsHr7, int? RunCost7, int? RunPrice7, int? QBreak8, int? UnitsHr8, int? RunCost8, int? RunPrice8, int? QBreak9, int? UnitsHr9, int? RunCost9, int? RunPrice9, int? Original_SerNo) {
            // Original_SerNo appears twice here, first as the new SerNo and last as the WHERE key.
            // Putting any other value in the first slot would turn this into a key change.
            return this.Update(Original_SerNo, CatNo, Name, Size, Colors, SaleDept, VendorNo, QtyBy, Divide, Round, Markup, PriceBy, MinPrice, Unit, Step, SerStatus, SerNote, ProdDepID, SerRemind, Name2, DefNote, Caliper, SortNo, DefPlate, AutoAdd, Multiply, LiftBy, AskHowMany, WasteBy, TimeBy, SetTime, ImpHour, CostBy, CostHr, WageHr, CostOH, Markup2, Markup3, AdjustBy, Bid, Rush, Spcl, Operator, Tag, SchedBy, MinLevel, ReOrder, InStock, OnOrder, SKU, UPC, FSC, OptTax, OptCom, OptWO, OptInv, Modified, SetFor1, SetTime1, SetCost1, SetPrice1, SetFor2, SetTime2, SetCost2, SetPrice2, SetFor3, SetTime3, SetCost3, SetPrice3, SetFor4, SetTime4, SetCost4, SetPrice4, SetFor5, SetTime5, SetCost5, SetPrice5, QBreak1, UnitsHr1, RunCost1, RunPrice1, QBreak2, UnitsHr2, RunCost2, RunPrice2, QBreak3, UnitsHr3, RunCost3, RunPrice3, QBreak4, UnitsHr4, RunCost4, RunPrice4, QBreak5, UnitsHr5, RunCost5, RunPrice5, QBreak6, UnitsHr6, RunCost6, RunPrice6, QBreak7, UnitsHr7, RunCost7, RunPrice7, QBreak8, UnitsHr8, RunCost8, RunPrice8, QBreak9, UnitsHr9, RunCost9, RunPrice9, Original_SerNo);
        }
    }
}
