/*
 * Reads and writes attribute rows in ATTRIBS and ATTRIB_VALS, their links to ph rows in
 * PH_TO_ATTRVALS, and schedules and networks, all on SQL Server. Every method shares the one
 * SqlConnection made in the constructor. Write methods open it, run a single command and close it
 * in finally. Reads go through Select, where SqlDataAdapter.Fill opens and closes it as needed.
 * Most getters map each DataTable row through ConvertRows and a RowTo mapper, while GetSpots and
 * GetRefSpots send an id query to the Solrovan engine and load each spot by id. A call made while
 * another call holds the shared connection open fails on Open, since SqlConnection cannot be
 * opened twice.
 */
using Solrovan;
using BrariDor.Objects;
using Solrovan.Sys;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BrariDor.DataAccess
{
    public class MeltevanDbAccessor : IDisposable
    {
        #region Private variables

        /// <summary>
        /// Created closed and left closed between calls. Each method opens it only for its own
        /// command, and Dispose releases it.
        /// </summary>
        private readonly SqlConnection dbConnection;
        /// <summary>
        /// Stored in the NICK column of every attribute row that AddMeltevanAttributes creates, and
        /// placed in quotes inside the SQL text of each MELTEVAN query.
        /// </summary>
        private const string AttributeNick = "MELTEVAN";
        /// <summary>
        /// Kept so that CheckConnection can test connectivity on a separate connection without
        /// changing the state of dbConnection.
        /// </summary>
        private string ConnectionString;

        #endregion

        #region Constructor

        public MeltevanDbAccessor(string connectionString)
        {
            ConnectionString = connectionString;
            this.dbConnection = new SqlConnection(connectionString);
        }

        #endregion

        /// <summary>
        /// Returns nothing on success. A failure to connect surfaces as the exception thrown by
        /// Open.
        /// </summary>
        public void CheckConnection()
        {
            using (var con = new SqlConnection(ConnectionString))
            {
                con.Open();
                con.Close();
            }
        }

        #region IDisposable members

        /// <summary>
        /// Closes the connection first only if it is open. After this call, the accessor's shared
        /// connection cannot be used again.
        /// </summary>
        public void Dispose()
        {
            if (dbConnection.State == ConnectionState.Open) dbConnection.Close();
            dbConnection.Dispose();
        }

        #endregion

        /// <summary>
        /// The finally block closes the connection even after the return. A SqlException is
        /// rethrown as a plain Exception that carries only its message, so callers lose the SQL
        /// error number and the inner exception.
        /// </summary>
        public bool MeltevanAttributesExists()
        {
            var getAttributeQuery = string.Format("select *from ATTRIBS where nick='{0}'", AttributeNick);
            try
            {
                this.dbConnection.Open();
                // ExecuteScalar returns null only when there are no rows, so this is true if any
                // MELTEVAN attribute row exists.
                return new SqlCommand(getAttributeQuery, dbConnection).ExecuteScalar() != null;
            }
            catch (SqlException ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                dbConnection.Close();
            }            
        }

        public void AddMeltevanAttributes()
        {
            var addAttrbuteQuery = "DECLARE @ATTR_ID int ";            
            foreach (AttributeType attrType in Enum.GetValues(typeof(AttributeType)))
            {
                // Undefined has no attribute row, so it is skipped.
                if (attrType == AttributeType.Undefined) continue;
                // The whole script is sent as one batch. Each non-Undefined AttributeType gets one
                // ATTRIBS row with nick MELTEVAN, and inside the same BEGIN block one ATTRIB_VALS row
                // for each DercoElemType. Values are only seeded when their attribute row is
                // created in this run.
                addAttrbuteQuery += string.Format("IF NOT EXISTS(select *from ATTRIBS where Type={0} and nick='{1}') ", Convert.ToInt32(attrType), AttributeNick);
                addAttrbuteQuery += "BEGIN ";
                addAttrbuteQuery += string.Format("insert into ATTRIBS (Name, Type, NICK) values ('Meltevan', {0}, '{1}') ", Convert.ToInt32(attrType), AttributeNick);
                // SCOPE_IDENTITY returns the identity that this batch's insert issued.
                addAttrbuteQuery += "select @ATTR_ID=SCOPE_IDENTITY() ";
                // No DercoElemType member is skipped. Each member's ToString text becomes a value
                // Name, stored with the attribute's type number.
                foreach (DercoElemType meltevanType in Enum.GetValues((typeof(DercoElemType))))
                {
                    addAttrbuteQuery += string.Format("IF NOT EXISTS(select *from ATTRIB_VALS where Type={0} and attr_id=@ATTR_ID and Name='{1}') ", Convert.ToInt32(attrType), meltevanType.ToString());
                    addAttrbuteQuery += "BEGIN ";
                    addAttrbuteQuery += string.Format("insert into ATTRIB_VALS (Name, Type, attr_id) values ('{0}', {1}, @ATTR_ID) ", meltevanType.ToString(), Convert.ToInt32(attrType));
                    addAttrbuteQuery += "END ";
                }
                addAttrbuteQuery += "END ";
            }
            // The connection is opened only once the whole script is built. One ExecuteNonQuery
            // runs the entire batch, and any error in it surfaces as a single exception.
            try
            {
                this.dbConnection.Open();
                new SqlCommand(addAttrbuteQuery, dbConnection).ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                this.dbConnection.Close();
            }            
        }

        /// <summary>
        /// Unlike the value queries, this one has no Deleted filter. An empty table yields an empty
        /// list.
        /// </summary>
        public List<MeltevanAttribute> GetMeltevanAttributes()
        {
            return ConvertRows(Select(string.Format("select id, name, Type from ATTRIBS where nick='{0}'", AttributeNick)), RowToMeltevanAttribute);
        }

        /// <summary>
        /// The query selects "id" but the mapper reads "Id", which works because DataRow name
        /// lookup falls back to case-insensitive matching. A NULL name throws InvalidCastException,
        /// and any int converts to AttributeType, even one with no named member.
        /// </summary>
        private MeltevanAttribute RowToMeltevanAttribute(DataRow row)
        {
            return new MeltevanAttribute
            {
                Id = (int)row["Id"],
                Name = (string)row["Name"],
                Type = (AttributeType)(int)row["Type"]
            };
        }

        /// <summary>
        /// Only rows with Deleted=0 under the given attribute id are returned, in database order.
        /// The id is formatted into the SQL as a number.
        /// </summary>
        public List<AttributeValue> GetMeltevanAttributeValues(int meltevanAttributeId)
        {
            List<AttributeValue> valuesList = new List<AttributeValue>();
            DataTable table = Select(string.Format("select id, Name, Type from ATTRIB_VALS where attr_id={0} and Deleted=0", meltevanAttributeId));
            foreach (DataRow row in table.Rows)
                valuesList.Add(RowToAttributeValue(row));
            return valuesList;
        }

        /// <summary>
        /// The subquery admits values under any MELTEVAN attribute. The Type filter applies to the
        /// value's own Type column.
        /// </summary>
        public List<AttributeValue> GetMeltevanAttributesByType(AttributeType attrType)
        {
            return ConvertRows(Select(string.Format("select id, Name, Type from ATTRIB_VALS where attr_id in (select id from ATTRIBS where nick='{0}') and Deleted=0 and Type={1}", AttributeNick, (int)attrType)),
                RowToAttributeValue);
        }

        /// <summary>
        /// ToArray enumerates the input once. The empty case returns early because "id in ()" is
        /// not valid SQL. For example, ids {4, 9} give "where id in (4, 9)". Ids with no live row
        /// are simply absent, and the order follows the database, not the input.
        /// </summary>
        public List<AttributeValue> GetAvailableUserAttributes(IEnumerable<int> currentUserAttributesIds)
        {
            var valueIds = currentUserAttributesIds.ToArray();
            if (valueIds.Count() == 0)
            {
                return new List<AttributeValue>();
            }

            return ConvertRows(Select(string.Format("select id, Name, Type from ATTRIB_VALS where id in ({0}) and Deleted=0", string.Join(", ", valueIds))), RowToAttributeValue);
        }

        /// <summary>
        /// ElemType receives the raw Type integer from ATTRIB_VALS.
        /// </summary>
        private AttributeValue RowToAttributeValue(DataRow row)
        {
            return new AttributeValue
            {
                Id = (int)row["Id"],
                Name = (string)row["Name"],
                ElemType = (int)row["Type"]
            };
        }


        public AttributeValue AddAttributeValue(string name, AttributeType type)
        {
            var addAttributeValueQuery = "DECLARE @ATTR_ID int ";
            // If no MELTEVAN attribute exists for this type, @ATTR_ID stays NULL and the insert runs
            // with a NULL attr_id.
            addAttributeValueQuery += string.Format("select @ATTR_ID = id from ATTRIBS where nick='{0}' and Type={1} ", AttributeNick, Convert.ToInt32(type));
            addAttributeValueQuery += string.Format("insert into ATTRIB_VALS (Name, Type, attr_id) values (@NAME, {0}, @ATTR_ID) ", Convert.ToInt32(type));
            // SCOPE_IDENTITY (the id of this batch's insert) comes back as numeric, so the result
            // is unboxed as decimal and then cast to int below. A direct (int) unbox would throw
            // InvalidCastException.
            addAttributeValueQuery += "select SCOPE_IDENTITY() as Id ";
            try
            {
                this.dbConnection.Open();
                var command = new SqlCommand(addAttributeValueQuery, dbConnection);
                // A null name is stored as an empty string, but the returned AttributeValue keeps
                // the original null Name.
                command.Parameters.AddWithValue("@NAME", (object)name ?? string.Empty);
                var newAttrId = command.ExecuteScalar();
                return new AttributeValue
                {
                    Name = name,
                    ElemType = Convert.ToInt32(type),
                    Id = (int)(decimal)newAttrId
                };
            }
            catch (SqlException ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                dbConnection.Close();
            }            
        }

        /// <summary>
        /// Only the name changes. An id with no row updates zero rows and raises no error, and a
        /// null Name is written as an empty string.
        /// </summary>
        public void UpdateAttributeValue(AttributeValue attrib_value)
        {
            var updateAttributeValueQuery = string.Format("update ATTRIB_VALS set name=@NAME where id={0}", attrib_value.Id);
            try
            {
                this.dbConnection.Open();
                var command = new SqlCommand(updateAttributeValueQuery, dbConnection);
                command.Parameters.AddWithValue("@NAME", (object)attrib_value.Name ?? string.Empty);
                command.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                this.dbConnection.Close();
            }            
        }

        /// <summary>
        /// Marks the row as deleted instead of removing it. Readers that filter on Deleted=0 then
        /// skip it, and UpdateAttributeValue can still rename it.
        /// </summary>
        public void RemoveAttributeValue(AttributeValue attrib_value)
        {
            var removeAttribueValueQuery = string.Format("update ATTRIB_VALS set deleted=1 where id={0}", attrib_value.Id);
            try
            {
                this.dbConnection.Open();
                new SqlCommand(removeAttribueValueQuery, dbConnection).ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                dbConnection.Close();
            }
        }

        /// <summary>
        /// Id and Name come from the value row, not from the CATEGORY attribute row.
        /// </summary>
        public List<MeltevanAttribute> GetCategoryAttributes(AttributeType type)
        {
            // Only values whose attribute has nick CATEGORY are returned. They are mapped to
            // MeltevanAttribute, so Type is read from the value's type column.
            return ConvertRows(Select(string.Format("select av.id as Id, av.name as Name, av.type as Type " +
                "from attrib_vals as av inner join attribs as a on a.nick = 'CATEGORY' and a.id = av.attr_id and av.type={0} and av.deleted = 0", Convert.ToInt32(type))),
                RowToMeltevanAttribute);
        }

        /// <summary>
        /// Finds live, unarchived ph rows linked to two things: a live value with attrValue.Name
        /// and ElemType whose attr_id is not 1, and a live value of the same type whose name
        /// appears in CategoryMap and whose attr_id is 1. For example, Name "Jazz" with category
        /// values "A" and "B" gives name='Jazz' and name IN ('A','B').
        /// </summary>
        public List<SpotElem> GetSpots(AttributeValue attrValue)
        {
            List<string> categories = new List<string>();
            foreach (KeyValuePair<AttributeType, List<string>> categoryAttr in attrValue.CategoryMap)
                foreach (var categoryValue in categoryAttr.Value)
                    categories.Add(string.Format("'{0}'", EscapeSql(categoryValue)));
            // No categories would leave an empty IN list, so the method returns early without
            // querying.
            if (categories.Count == 0)
                return new List<SpotElem>();

            var complexQuery = new StringBuilder();

            complexQuery.Append("select ph.id from ph where  ph.Deleted=0 and ph.Archive=0 and ");
            complexQuery.AppendFormat("exists (select id from PH_TO_ATTRVALS where PH_TO_ATTRVALS.ph_id = ph.id and PH_TO_ATTRVALS.attrval_id IN (select id from ATTRIB_VALS where Type={0} and Deleted = 0 and name='{1}' and attr_id<>1)) and ", attrValue.ElemType, EscapeSql(attrValue.Name));
            complexQuery.AppendFormat("exists (select id from PH_TO_ATTRVALS where PH_TO_ATTRVALS.ph_id = ph.id and PH_TO_ATTRVALS.attrval_id IN (select id from ATTRIB_VALS where Type={0} and Deleted = 0 and name IN ({1}) and attr_id=1)) ", attrValue.ElemType, string.Join(",", categories.ToArray()));

            // These ids come from the Solrovan engine, not from dbConnection. Each spot is then
            // loaded with a separate MdbGetById call.
            var resultIds = Solrovan.SolrovanEnvironment.MdbEngineImpl.GetIdsByRequest(complexQuery.ToString());
            var spots = new List<SpotElem>();
            foreach (var spotId in resultIds)
            {                
                var spot = new SpotElem(SolrovanEnvironment.MdbEngineImpl.MdbGetById(spotId), attrValue.Name);
                // This overwrites the caller's attrValue.Id, so after the loop it holds the
                // MeltevanAttrId of the last spot loaded.
                if (attrValue.Id != spot.MeltevanAttrId)
                    attrValue.Id = spot.MeltevanAttrId;
                spots.Add(spot);
            }
            return spots;
        }


        /// <summary>
        /// For example, input ["a'b", "c"] builds in ('a''b','c'). Result keys come from each
        /// loaded spot's MeltevanIdRefrence, not from the input list, so input ids that match no
        /// spot get no key.
        /// </summary>
        public Dictionary<string, List<SpotElem>> GetRefSpots(List<string> ref_meltevan_ids)
        {
            if (ref_meltevan_ids.Count == 0)
                return new Dictionary<string, List<SpotElem>>();
            var complexQuery = new StringBuilder();

            // Quotes in each MeltevanId are doubled, and the ids are joined into one quoted IN list.
            complexQuery.AppendFormat("select ph.id from ph where ph.Deleted=0 and ph.Archive=0 and ph.MeltevanId in ('{0}')", string.Join("','", ref_meltevan_ids.Select(EscapeSql)));
            var resultIds = Solrovan.SolrovanEnvironment.MdbEngineImpl.GetIdsByRequest(complexQuery.ToString());
            Dictionary<string, List<SpotElem>> refSpots = new Dictionary<string, List<SpotElem>>();
            foreach (var spotId in resultIds)
            {
                var elem = new SpotElem(SolrovanEnvironment.MdbEngineImpl.MdbGetById(spotId));
                // The list for a key is created when the first spot with that reference appears.
                // Spots keep the order that GetIdsByRequest returned.
                if (!refSpots.ContainsKey(elem.MeltevanIdRefrence))
                    refSpots[elem.MeltevanIdRefrence] = new List<SpotElem>();
                refSpots[elem.MeltevanIdRefrence].Add(elem);
            }
            return refSpots;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a '...' literal. Null passes through
        /// as null, which string.Format renders as nothing, so a null category in GetSpots becomes
        /// ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns names of live values with attr_id 1 and the given type that are linked to this
        /// spot. Both numbers are formatted straight into the SQL.
        /// </summary>
        public List<string> GetCategoryNames(int SpotId, AttributeType type)
        {
            var getCategoryNamesQuery = string.Format("select name from ATTRIB_VALS where attr_id=1 and type={0} and deleted=0 and id IN ", Convert.ToInt32(type));
            getCategoryNamesQuery += string.Format("(select attrval_id from PH_TO_ATTRVALS where ph_id={0})", SpotId);
            return ConvertRows(Select(getCategoryNamesQuery), RowToCategoryName);

        }

        /// <summary>
        /// Selects by joining on the CATEGORY nick instead of by attr_id. Soft-deleted values are
        /// excluded.
        /// </summary>
        public List<string> GetCategoryNames(AttributeType type)
        {
            string query = string.Format("select av.name as name from attrib_vals as av inner join attribs as a" +
                " on a.nick = 'CATEGORY' and a.id = av.attr_id where av.deleted = 0" +
                " and av.type = {0}", Convert.ToInt32(type));
            return ConvertRows(Select(query), RowToCategoryName);
        }
    

        /// <summary>
        /// Both GetCategoryNames queries return a column named name, which this mapper relies on. A
        /// NULL name throws InvalidCastException.
        /// </summary>
        private string RowToCategoryName(DataRow row)
        {
            return (string)row["name"];
        }

        /// <summary>
        /// SchOrderAttribute must be set. Otherwise a NullReferenceException is thrown while the
        /// query string is built, before the connection opens.
        /// </summary>
        public void UpdatePlayedCount(SpotElem elem)
        {
            // Despite the method name, this writes the spot's current SchOrder for its MELTEVAN value
            // link. If the link row is missing, nothing is updated and no error is raised.
            var query = string.Format("update PH_TO_ATTRVALS set SCH_ORDER={0} where ph_id={1} and attrval_id={2}", elem.SchOrderAttribute.SchOrder, elem.SpotId, elem.MeltevanAttrId);
            try
            {
                this.dbConnection.Open();
                new SqlCommand(query, dbConnection).ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                this.dbConnection.Close();
            }
        }

        /// <summary>
        /// Groups value rows by attribute name, not by id, and the first row for a name fixes that
        /// group's Id. For example, rows (5,Mood,Calm), (5,Mood,Dark) and (7,Era,60s) give Mood
        /// with two values and Era with one. Groups keep the order in which they first appear.
        /// </summary>
        public List<D2Attribute> GetAllUserAttributes(AttributeType attr_type)
        {
            List<D2Attribute> attribs = new List<D2Attribute>();
            var selectQuery = string.Format("select ATTRIB_VALS.attr_id as AttrId, ATTRIB_VALS.id as AttrValId, ATTRIBS.name as AttrName, " +
                "ATTRIB_VALS.name as AttrValName from ATTRIB_VALS " +
                "JOIN ATTRIBS on ATTRIBS.id=ATTRIB_VALS.attr_id " +
                "where ATTRIB_VALS.attr_id<>1 and ATTRIB_VALS.Type={0}", (int)attr_type);

            DataTable attrValues = Select(selectQuery);
            if (attrValues.Rows.Count == 0)
                return attribs;
            foreach (DataRow row in attrValues.Rows)
            {
                int attrId = (int)row["AttrId"];
                string attrName = (string)row["AttrName"];
                var attrib = attribs.FirstOrDefault(x => x.Name == attrName);
                if (attrib == null)
                {
                    attrib = new D2Attribute();
                    attrib.Id = attrId;
                    attrib.Name = attrName;
                    attrib.Values = new List<D2AttributeValue>();
                    attribs.Add(attrib);
                }
                D2AttributeValue attrVal = new D2AttributeValue();
                attrVal.Id = (int)row["AttrValId"];
                attrVal.Name = (string)row["AttrValName"];
                attrib.Values.Add(attrVal);
            }
            return attribs;
        }

        /// <summary>
        /// The query also reads path, but RowToSchedule uses only id and name.
        /// </summary>
        public List<Schedule> GetSchedules()
        {
            var query = "select id, name, path from schedules";
            return ConvertRows(Select(query), RowToSchedule);          
        }

        /// <summary>
        /// The filter text is "network_id=N", appended after WHERE by GetAllRows.
        /// </summary>
        public List<Schedule> GetSchedulesByNetwork(Network network)
        {
            return GetAllRows("schedules", RowToSchedule, string.Format("network_id={0}", network.Id));
        }

        /// <summary>
        /// An id of 0 returns null without a query, and an unknown id returns null too.
        /// </summary>
        public Schedule GetScheduleById(int id)
        {
            if (id == 0) return null;
            var schedTable = Select(string.Format("select id, name from schedules where id={0}", id));
            if (schedTable.Rows.Count == 0) return null;
            return RowToSchedule(schedTable.Rows[0]);
        }

        private Schedule RowToSchedule(DataRow row)
        {
            Schedule schedule = new Schedule();
            schedule.Id = (int)row["id"];
            schedule.Name = (string)row["name"];
            return schedule;
        }

        public Network GetNetwork(int id)
        {
            // Rows[0] throws IndexOutOfRangeException when no network has this id.
            return RowToNetwork(Select($"SELECT * FROM NETWORKS WHERE id = {id}").Rows[0]);
        }

        /// <summary>
        /// If the schedule has no network_id or no matching network, the subquery yields no row and
        /// Rows[0] throws IndexOutOfRangeException.
        /// </summary>
        public Network GetNetworkBySchedule(Schedule schedule)
        {
            return RowToNetwork(Select("SELECT * FROM NETWORKS WHERE id = (SELECT network_id FROM SCHEDULES WHERE id = @ID)",
                new Dictionary<string, object> { { "@ID", schedule.Id } }).Rows[0]);
        }

        public List<Network> GetNetworks()
        {
            return GetAllRows("NETWORKS", RowToNetwork);
        }

        /// <summary>
        /// Reads only id and name from the SELECT * row. Other columns are ignored.
        /// </summary>
        private static Network RowToNetwork(DataRow row)
        {
            return new Network((int)row["id"])
            {
                Name = (string)row["name"],
            };
        }

        /// <summary>
        /// Fill opens and closes dbConnection itself when it is closed. Any exception is logged
        /// and thrown on, so callers do not take a failure for no rows.
        /// </summary>
        public DataTable Select(string selectQueryText)
        {
            DataTable dt = new DataTable();
            using (var da = new SqlDataAdapter(selectQueryText, dbConnection))
            {
                try
                {
                    da.Fill(dt);
                }
                catch (Exception ex)
                {
                    // The bare throw keeps the original exception and its stack trace for the
                    // caller.
                    DebugLog.DoDbgLog("BRARIDOR", "MSG", $"{ex.Message}\n{ex.StackTrace}", EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
                    throw;
                }
            }
            return dt;
        }

        /// <summary>
        /// A null dictionary means the query runs with no parameters. AddWithValue infers each
        /// parameter's SQL type from its .NET value.
        /// </summary>
        public DataTable Select(string selectQueryText, Dictionary<string, object> parameters)
        {
            DataTable dt = new DataTable();
            using (var da = new SqlDataAdapter(selectQueryText, dbConnection))
            {
                if (parameters != null)
                {
                    foreach (var parameter in parameters)
                        da.SelectCommand.Parameters.AddWithValue(parameter.Key, parameter.Value);
                }
                
                try
                {
                    da.Fill(dt);
                }
                catch (Exception ex)
                {
                    DebugLog.DoDbgLog("BRARIDOR", "MSG", $"{ex.Message}\n{ex.StackTrace}", EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
                    throw;
                }
            }
            return dt;
        }

        /// <summary>
        /// Keeps table row order, and an empty table yields an empty list. An exception from the
        /// mapper ends the conversion and propagates.
        /// </summary>
        private static List<T> ConvertRows<T>(DataTable table, Func<DataRow, T> fromRow)
        {
            var list = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                list.Add(fromRow(row));
            }
            return list;
        }

        /// <summary>
        /// The table name is concatenated into the text. Because of SELECT *, mappers find their
        /// columns by name.
        /// </summary>
        private List<T> GetAllRows<T>(string tableName, Func<DataRow, T> fromRow)
        {
            return ConvertRows(Select("SELECT * FROM " + tableName), fromRow);
        }

        /// <summary>
        /// The filter is appended after WHERE exactly as given.
        /// </summary>
        private List<T> GetAllRows<T>(string tableName, Func<DataRow, T> fromRow, string filter)
        {
            return ConvertRows(Select("SELECT * FROM " + tableName + " WHERE " + filter), fromRow);
        }

        /// <summary>
        /// Equivalent to ConvertRows(Select(query), fromRow), with the arguments in reverse order.
        /// </summary>
        private List<T> GetAllRows<T>(Func<DataRow, T> fromRow, string query)
        {
            return ConvertRows(Select(query), fromRow);
        }
    }
}
