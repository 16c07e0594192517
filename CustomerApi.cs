/*
 * Exposes customer, contact and stored payment-token data from an OLE DB database as WebResponse
 * objects whose data field carries JSON or a status message. The read methods each run one SELECT
 * and serialize the result with Json.NET. The token methods chain several short queries, each on
 * its own connection. They look rows up first and return early with messages in error and data
 * when a check fails; only then do they insert, update or delete. Each method catches every
 * exception and puts its message in error, and isSuccessful is set to true only at the end of a
 * success path, so callers must check that flag rather than rely on exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class CustomerApi
{
    public CustomerApi()
    {

    }

    /// <summary>
    /// Returns every customer whose CusStatus is not 2, with buyer and payer contact names joined
    /// in. The query has no parameters, so it is handed whole to DataBase.GetDataTable and whatever
    /// that returns is serialized to JSON.
    /// </summary>
    public WebResponse GetCustomerList()
    {
        var response = new WebResponse();
        try
        {
            // Contacts is joined twice, under the aliases ConBuyer and ConPayer, so the two names
            // come from different contact rows. The LEFT JOINs keep customers that have no
            // matching buyer or payer contact; for those, BuyerName, PayerName and payerEmail come
            // back null.
            response.data = JsonConvert.SerializeObject(DataBase.GetDataTable("SELECT Customers.[CusNo], Customers.[Name], Customers.[Address], Customers.[Address2], Customers.[City], Customers.[State], Customers.[Zip], Customers.[Country],Customers.[ParentNo], ConBuyer.[First] + ' ' + ConBuyer.[Last] AS [BuyerName], ConPayer.[First] + ' ' + ConPayer.Last AS [PayerName], ConPayer.[Email] AS [payerEmail]  FROM (Customers LEFT JOIN Contacts AS ConBuyer ON ConBuyer.ContactNo = Customers.BuyerNo) LEFT JOIN Contacts AS ConPayer ON ConPayer.ContactNo = Customers.PayerNo WHERE CusStatus <> 2", "dataset"));
            response.isSuccessful = true;
            return response;
        }
        catch(Exception ex)
        {
            // On failure, data holds a fixed message and error holds the exception text;
            // isSuccessful is not set here, and the other methods follow the same pattern.
            response.error = ex.Message;
            response.data = "An Error has occured";
            return response;
        }
    }
    /// <summary>
    /// Returns one customer in the same joined shape as GetCustomerList but with every Customers
    /// column. A customer with CusStatus 2 or an unknown number gives an empty JSON array rather
    /// than an error.
    /// </summary>
    public WebResponse GetCustomer(int CusNo)
    {
        var response = new WebResponse();
        try
        {
            DataTable dt = new DataTable();
            
            OleDbConnection connection = new OleDbConnection(DataBase.GetConnectionString());
            OleDbCommand command = new OleDbCommand("SELECT Customers.*, ConBuyer.[First] + ' ' + ConBuyer.[Last] AS [BuyerName], ConPayer.[First] + ' ' + ConPayer.Last AS [PayerName], ConPayer.[Email] AS [payerEmail]  FROM (Customers LEFT JOIN Contacts AS ConBuyer ON ConBuyer.ContactNo = Customers.BuyerNo) LEFT JOIN Contacts AS ConPayer ON ConPayer.ContactNo = Customers.PayerNo WHERE CusStatus <> 2 AND Customers.CusNo = @dbCusNo", connection);
            // OleDb binds parameters by position, not by name, so the Add calls must follow the
            // order in which the placeholders appear in the SQL text.
            command.Parameters.Add("@dbCusNo", OleDbType.Integer).Value = CusNo;
            OleDbDataAdapter adapter = new OleDbDataAdapter(command);

            // Fill opens the closed connection itself and closes it again afterwards, which is why
            // there is no Open call.
            adapter.Fill(dt);

            string json = JsonConvert.SerializeObject(dt);

            response.isSuccessful = true;
            response.data = json;
            return response;
        }
        catch (Exception ex)
        {
            response.error = ex.Message;
            response.data = "An Error has occured";
            return response;
        }
    }

    /// <summary>
    /// Lists contacts whose Type is not 2, optionally narrowed by email and customer number. An
    /// empty string for either argument drops that filter, so passing both empty returns all such
    /// contacts. LastFour comes from the contact's default token through a LEFT JOIN and is null
    /// when no token matches DefaultToken.
    /// </summary>
    public WebResponse GetContactList(string CusNo, string Email = "")
    {
        var response = new WebResponse();
        try
        {
            DataTable dt = new DataTable();

            OleDbConnection connection = new OleDbConnection(DataBase.GetConnectionString());
                       
            
            OleDbCommand command = new OleDbCommand();
            command.Connection = connection;
            // The base text ends in a space and each appended condition ends in one too, so the
            // fragments can be concatenated without running words together.
            command.CommandText = "SELECT Contacts.[ContactNo], [CusNo], [First], [Last],[First] & ' ' & [Last] AS [FullName],[Phone], [Fax], [Email], [Postion], [Phone2], [Cell], [DefaultToken] AS [DefaultTokenID], [Tokens].[LastFour] FROM [Contacts] LEFT JOIN [Tokens] ON [Tokens].[TokenId] = [Contacts].[DefaultToken] WHERE [Type] <> 2 ";
            if (Email != "")
            {
                command.CommandText = command.CommandText + "AND [Email] = @dbEmail ";
                command.Parameters.Add("@dbEmail", OleDbType.VarChar).Value = Email;
            }
            // CusNo is checked after Email, so its parameter is added second, matching its
            // placeholder's position in the finished SQL. Example: with both arguments non-empty
            // the text ends in WHERE [Type] <> 2 AND [Email] = @dbEmail AND [CusNo] = @dbCusNo,
            // and the parameters are added in that same order.
            if (CusNo != "")
            {
                command.CommandText = command.CommandText + "AND [CusNo] = @dbCusNo ";
                command.Parameters.Add("@dbCusNo", OleDbType.VarChar).Value = CusNo;
            }
            OleDbDataAdapter adapter = new OleDbDataAdapter(command);

            adapter.Fill(dt);

            string json = JsonConvert.SerializeObject(dt);

            response.isSuccessful = true;
            response.data = json;
            return response;
        }
        catch (Exception ex)
        {
            response.error = ex.Message;
            response.data = "An Error has occured";
            return response;
        }
    }
    /// <summary>
    /// Returns every token stored for one contact, with IsDefault set to 1 for the token the
    /// contact's DefaultToken points at and 0 for the rest. The INNER JOIN drops tokens whose
    /// ContactNo has no Contacts row, and an unknown contact gives an empty JSON array.
    /// </summary>
    public WebResponse GetContactTokenList(int ContactNo)
    {
        var response = new WebResponse();
        try
        {
            DataTable dt = new DataTable();

            OleDbConnection connection = new OleDbConnection(DataBase.GetConnectionString());
            OleDbCommand command = new OleDbCommand("SELECT Tokens.*, IIF(Tokens.TokenID = Contacts.DefaultToken,1,0) AS [IsDefault] FROM Tokens INNER JOIN Contacts ON Tokens.ContactNo = Contacts.ContactNo WHERE Tokens.ContactNo = @dbContactNo", connection);
            command.Parameters.Add("@dbContactNo", OleDbType.Integer).Value = ContactNo;
            OleDbDataAdapter adapter = new OleDbDataAdapter(command);

            adapter.Fill(dt);

            string json = JsonConvert.SerializeObject(dt);

            response.isSuccessful = true;
            response.data = json;
            return response;
        }
        catch (Exception ex)
        {
            response.error = ex.Message;
            response.data = "An Error has occured";
            return response;
        }
    }
    /// <summary>
    /// Returns the tokens of every contact under one customer by joining Tokens to Contacts to
    /// Customers. IsDefault is judged per contact, so a customer with several contacts can have
    /// several rows marked 1. No CusStatus or contact Type filter is applied here.
    /// </summary>
    public WebResponse GetCustomerTokenList(int CusNo)
    {
        var response = new WebResponse();
        try
        {
            DataTable dt = new DataTable();

            OleDbConnection connection = new OleDbConnection(DataBase.GetConnectionString());
            OleDbCommand command = new OleDbCommand("SELECT Tokens.*, IIF(Tokens.TokenID = Contacts.DefaultToken,1,0) AS [IsDefault] FROM (Tokens INNER JOIN Contacts ON Tokens.ContactNo = Contacts.ContactNo) INNER JOIN Customers ON Contacts.CusNo = Customers.CusNo WHERE Customers.CusNo = @dbCustomerNo", connection);
            command.Parameters.Add("@dbCustomerNo", OleDbType.Integer).Value = CusNo;
            OleDbDataAdapter adapter = new OleDbDataAdapter(command);

            adapter.Fill(dt);

            string json = JsonConvert.SerializeObject(dt);

            response.isSuccessful = true;
            response.data = json;
            return response;
        }
        catch (Exception ex)
        {
            response.error = ex.Message;
            response.data = "An Error has occured";
            return response;
        }
    }

    /// <summary>
    /// Stores a new token for a contact in up to four steps. It rejects a token already stored for
    /// that contact, then rejects an unknown contact, then inserts the row. If makeDefault is set,
    /// it reads the new row back and points the contact's DefaultToken at it. Because each step
    /// uses its own connection, a failure during the default step still leaves the inserted row
    /// behind.
    /// </summary>
    public WebResponse AddContactToken(ContactAddTokenModel.Root request)
    {
        var response = new WebResponse();
        DataSet ds = new DataSet("dataset");
        try
        {
            DataTable dt = new DataTable();
            using (OleDbConnection connection = new OleDbConnection(DataBase.GetConnectionString()))
            {
                // The duplicate check is per contact: the same token string stored under a
                // different ContactNo does not block the insert.
                OleDbCommand command = new OleDbCommand("SELECT * FROM [Tokens] WHERE [Token] = @dbToken AND [ContactNo] = @dbContactNo", connection);
                command.Parameters.Add("@dbToken", OleDbType.VarChar).Value = request.requestDetails.token;
                command.Parameters.Add("@DbContactNo", OleDbType.Integer).Value = request.requestDetails.contactNo;
                OleDbDataAdapter adapter = new OleDbDataAdapter(command);
                // Fill returns the number of rows loaded, so any positive count means this contact
                // already holds the token.
                var results = adapter.Fill(dt);
                if (results > 0)
                {
                    response.error = "Duplicate Token not added.";
                    response.data = "Duplicate Token for ContactNo: " + request.requestDetails.contactNo + "-Token: " + request.requestDetails.token;
                    return response;
                }

            }

            using (DataTable dtC = new DataTable())
            {
                using (var connection = new OleDbConnection(DataBase.GetConnectionString()))
                {
                    var commandC = new OleDbCommand("SELECT * FROM [Contacts] WHERE [ContactNo] = @contactNo", connection);
                    // With positional binding, this single value fills the one placeholder
                    // @contactNo, whatever name it is added under.
                    commandC.Parameters.Add("@DbContactNo", OleDbType.Integer).Value = request.requestDetails.contactNo;
                    OleDbDataAdapter adapter = new OleDbDataAdapter(commandC);
                    var results = adapter.Fill(dtC);
                    
                    // No rows means no Contacts row has this number, so nothing is inserted.
                    if(results < 1)
                    {
                        response.error = "Token not added.";
                        response.data = "ContactNo: " + request.requestDetails.contactNo + " does not exist";
                        return response;
                    }
                }
            }

            using (DataTable dtT = new DataTable())
            {
                // AccountType 0 rows store ExpirationDate and Zip. Any other value takes the
                // second insert, which does not write those two columns.
                if(request.requestDetails.AccountType == 0)
                {
                    using (OleDbConnection conn = new OleDbConnection(DataBase.GetConnectionString()))
                    {
                        OleDbCommand command = new OleDbCommand("INSERT INTO Tokens ([ContactNo],[Name], [ExpirationDate], [Token], [AccountType], [LastFour], [Provider], [Zip], [TokenDescription])VALUES (@DbContactNo, @DbName, @DbExpirationDate, @DbToken, @DbAccountType, @DbLastFour, @DbProvider, @DbZip, @DbTokenDescription)", conn);
                        int intContactNo = 0;
                        // contactNo arrives as a string. If it does not parse, TryParse leaves
                        // intContactNo at 0 and the row is inserted under ContactNo 0.
                        int.TryParse(request.requestDetails.contactNo, out intContactNo);
                        command.Parameters.Add("@DbContactNo", OleDbType.Integer).Value = intContactNo;
                        command.Parameters.Add("@DbName", OleDbType.VarChar).Value = request.requestDetails.cardHolderName;
                        // DateTime.Parse uses the current culture and throws on text it cannot
                        // read as a date. The exception lands in the catch block, which reports
                        // the token as not added.
                        command.Parameters.Add("@DbExpirationDate", OleDbType.Date).Value = DateTime.Parse(request.requestDetails.expirationDate);
                        command.Parameters.Add("@DbToken", OleDbType.VarChar).Value = request.requestDetails.token;
                        command.Parameters.Add("@DbAccountType", OleDbType.Integer).Value = request.requestDetails.AccountType;
                        command.Parameters.Add("@DbLastFour", OleDbType.VarChar).Value = request.requestDetails.LastFour;
                        command.Parameters.Add("@DbProvider", OleDbType.VarChar).Value = request.requestDetails.Provider;
                        command.Parameters.Add("@DbZip", OleDbType.VarChar).Value = request.requestDetails.zip;
                        // A null or empty description is stored as an empty string, so the column
                        // always receives a string value.
                        if(String.IsNullOrEmpty(request.requestDetails.description))
                        {
                            request.requestDetails.description = "";
                        }
                        command.Parameters.Add("@DbTokenDescription", OleDbType.VarChar).Value = request.requestDetails.description;
                        OleDbDataAdapter adapter = new OleDbDataAdapter(command);
                        // Fill runs the INSERT; it opens and closes conn itself and loads nothing,
                        // because the statement returns no rows.
                        adapter.Fill(ds, "dataset");
                    }
                }
                else
                {
                    using (OleDbConnection conn = new OleDbConnection(DataBase.GetConnectionString()))
                    {
                        // The column list and the Add calls below share one order, as positional
                        // binding requires; here Provider comes before LastFour, unlike the first
                        // branch.
                        OleDbCommand command = new OleDbCommand("INSERT INTO Tokens ([ContactNo],[Name], [Token], [AccountType], [Provider], [LastFour], [TokenDescription])VALUES (@DbContactNo, @DbName, @DbToken, @DbAccountType, @DbProvider, @DbLastFour, @DbTokenDescription)", conn);
                        int intContactNo = 0;
                        int.TryParse(request.requestDetails.contactNo, out intContactNo);
                        command.Parameters.Add("@DbContactNo", OleDbType.Integer).Value = intContactNo;
                        command.Parameters.Add("@DbName", OleDbType.VarChar).Value = request.requestDetails.cardHolderName;
                        command.Parameters.Add("@DbToken", OleDbType.VarChar).Value = request.requestDetails.token;
                        command.Parameters.Add("@DbAccountType", OleDbType.Integer).Value = request.requestDetails.AccountType;
                        command.Parameters.Add("@DbProvider", OleDbType.VarChar).Value = request.requestDetails.Provider;
                        command.Parameters.Add("@DbLastFour", OleDbType.VarChar).Value = request.requestDetails.LastFour;
                        if (String.IsNullOrEmpty(request.requestDetails.description))
                        {
                            request.requestDetails.description = "";
                        }
                        command.Parameters.Add("@DbTokenDescription", OleDbType.VarChar).Value = request.requestDetails.description;
                        OleDbDataAdapter adapter = new OleDbDataAdapter(command);
                        adapter.Fill(ds, "dataset");
                    }
                }
            }

            if (request.requestDetails.makeDefault)
            {
                int tokenId = 0;
                using (DataTable dtToken = new DataTable())
                {
                    using (OleDbConnection connection = new OleDbConnection(DataBase.GetConnectionString()))
                    {
                        // The INSERT does not hand back the new TokenID, so the row is read back
                        // by token and contact, and the first match is used.
                        OleDbCommand commandToken = new OleDbCommand("SELECT * FROM [Tokens] WHERE [Token] = @dbToken AND [ContactNo] = @dbContactNo", connection);
                        commandToken.Parameters.Add("@dbToken", OleDbType.VarChar).Value = request.requestDetails.token;
                        commandToken.Parameters.Add("@dbContactNo", OleDbType.Integer).Value = Functions.ToInt(request.requestDetails.contactNo);
                        OleDbDataAdapter adapter = new OleDbDataAdapter(commandToken);
                        var results = adapter.Fill(dtToken);

                        if (results < 1)
                        {
                            response.error = "Token not found or the contact does not exist";
                            response.data = "Token or contact not found: Token: " + request.requestDetails.token;
                            return response;
                        }
                        // Unboxing with (int) needs the column to hold an Int32; any other stored
                        // type throws into the catch block.
                        tokenId = (int)dtToken.Rows[0]["TokenID"];
                    }
                }

                using (OleDbConnection conn = new OleDbConnection(DataBase.GetConnectionString()))
                {
                    // By position, tokenId fills @DbTokenId and intContactNo fills the WHERE
                    // placeholder, regardless of the names passed to Add.
                    OleDbCommand command = new OleDbCommand("UPDATE [Contacts] " +
                                                              "SET [DefaultToken] = @DbTokenId " +
                                                            "WHERE [ContactNo] = @DbContactNo", conn);
                    int intContactNo = 0;
                    int.TryParse(request.requestDetails.contactNo, out intContactNo);
                    command.Parameters.Add("@DbNewTokenId", OleDbType.Integer).Value = tokenId;
                    command.Parameters.Add("@DbContactNo", OleDbType.Integer).Value = intContactNo;
                    // ExecuteNonQuery, unlike Fill, needs an already open connection, hence the
                    // explicit Open and Close.
                    conn.Open();
                    command.ExecuteNonQuery();
                    conn.Close();
                }
            }
            response.isSuccessful = true;
            response.data = "Successfully added Token";
            return response;
        }
        catch(Exception ex)
        {
            response.error = ex.Message;
            response.data = "An Error has occured, Token not added";
            return response;
        }
    }
    /// <summary>
    /// Deletes a token by its token string, whichever contact holds it. It first reads the TokenID
    /// of the first matching row and resets DefaultToken to 0 on contacts whose default is that id.
    /// Only then does it delete, so those contacts are cleared before the row goes. A token that is
    /// not found returns early, before anything changes.
    /// </summary>
    public WebResponse RemoveContactToken(string token)
    {
        var response = new WebResponse();
        DataSet ds = new DataSet("dataset");
        try
        {
            int tokenId = 0;
            using (DataTable dt = new DataTable()) {
                using (OleDbConnection connection = new OleDbConnection(DataBase.GetConnectionString())) {
                    OleDbCommand command = new OleDbCommand("SELECT * FROM [Tokens] WHERE [Token] = @dbToken", connection);
                    command.Parameters.Add("@dbToken", OleDbType.VarChar).Value = token;
                    OleDbDataAdapter adapter = new OleDbDataAdapter(command);
                    var results = adapter.Fill(dt);

                    if (results < 1) {
                        response.error = "Token not found or the contact does not exist";
                        response.data = "Token or contact not found: Token: " + token;
                        return response;
                    }
                    tokenId = (int)dt.Rows[0]["TokenID"];
                }
            }

            using (OleDbConnection conn = new OleDbConnection(DataBase.GetConnectionString()))
            {
                // 0 is written as the no-default value. The new value is added first and the id
                // second, to match the SET-then-WHERE order of the placeholders.
                OleDbCommand command = new OleDbCommand("UPDATE [Contacts] " +
                                                          "SET [DefaultToken] = @DbNewTokenId " +
                                                        "WHERE [DefaultToken] = @DbTokenId", conn);
                command.Parameters.Add("@DbNewTokenId", OleDbType.Integer).Value = 0;
                command.Parameters.Add("@DbTokenId", OleDbType.Integer).Value = tokenId;
                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
            }

            using (OleDbConnection conn = new OleDbConnection(DataBase.GetConnectionString()))
            {
                // DELETE * is Access-style SQL. It removes every row with this token string, and
                // ExecuteNonQuery returns how many rows went.
                OleDbCommand command = new OleDbCommand("DELETE * FROM Tokens WHERE Token = @DbToken", conn);
                command.Parameters.Add("@DbToken", OleDbType.VarChar).Value = token;
                conn.Open();
                var results = command.ExecuteNonQuery();
                conn.Close();
                // The lookup above found the token, so 0 deleted rows means it was removed between
                // the two statements.
                if(results < 1)
                {
                    response.error = "Token not found";
                    response.data = "The token: " + token + " not found when attempting to delete";
                    return response;
                }
            }

            response.error = "";
            response.data = "Token successfully removed";
            response.isSuccessful = true;
            return response;
        }
        catch(Exception ex)
        {
            response.error = ex.Message;
            response.data = "An Error has occured, Token not removed.";
            return response;
        }
    }
    /// <summary>
    /// Updates a stored token found by its token string. It optionally makes the token the default
    /// for a contact, then rewrites only the fields the request supplies. The token's AccountType,
    /// read first, decides whether the expiration date and zip may change, matching the split in
    /// AddContactToken. The default step runs first, so a failure in the field update can leave the
    /// new default in place.
    /// </summary>
    public WebResponse UpdateContactToken(ContactUpdateTokenModel.Root request)
    {
        var response = new WebResponse();
        try
        {
            int tokenId = 0;
            int accountType = 0;
            using (DataTable dt = new DataTable())
            {
                using (OleDbConnection connection = new OleDbConnection(DataBase.GetConnectionString()))
                {
                    OleDbCommand command = new OleDbCommand("SELECT * FROM [Tokens] WHERE [Token] = @dbToken", connection);
                    // With positional binding this value fills @dbToken, so the name given here
                    // has no effect.
                    command.Parameters.Add("@dbTokenId", OleDbType.VarChar).Value = request.requestDetails.token;
                    OleDbDataAdapter adapter = new OleDbDataAdapter(command);
                    var results = adapter.Fill(dt);

                    if (results < 1)
                    {
                        response.error = "Token not found";
                        response.data = "Token not found: Token: " + request.requestDetails.token;
                        return response;
                    }
                    // Both values come from the first matching row, and each cast needs the column
                    // to hold an Int32.
                    accountType = (int)dt.Rows[0]["AccountType"];
                    tokenId = (int)dt.Rows[0]["TokenID"];
                }
            }
            if (request.requestDetails.makeDefault)
            {
                // makeDefault without a contact number is rejected before any field is changed.
                if (!String.IsNullOrEmpty(request.requestDetails.contactNo))
                {
                    using (OleDbConnection conn = new OleDbConnection(DataBase.GetConnectionString()))
                    {
                        OleDbCommand command = new OleDbCommand("UPDATE [Contacts] " +
                                                              "SET [DefaultToken] = @DbTokenId " +
                                                            "WHERE [ContactNo] = @DbContactNo", conn);
                        int intContactNo = 0;
                        int.TryParse(request.requestDetails.contactNo, out intContactNo);
                        command.Parameters.Add("@DbNewTokenId", OleDbType.Integer).Value = tokenId;
                        command.Parameters.Add("@DbContactNo", OleDbType.Integer).Value = intContactNo;
                        conn.Open();
                        // ExecuteNonQuery returns the affected row count, so 0 means no contact
                        // has this number. An unparseable contactNo becomes 0 and also ends here,
                        // unless a contact 0 exists.
                        var results = command.ExecuteNonQuery();
                        conn.Close();

                        if(results < 1)
                        {
                            response.error = "Contact not found";
                            response.data = "No contact found for Contact No: " + intContactNo.ToString();
                            return response;
                        }
                    }
                }
                else
                {
                    response.error = "Missing contact number field";
                    response.data = "contact field is null or empty";
                    return response;
                }
            }
            using (OleDbConnection conn = new OleDbConnection(DataBase.GetConnectionString()))
            {
                string setExpiration = "";
                string setName = "";
                string setTokenDescription = "";
                string setZip = "";
                string query = "";
                OleDbCommand command = new OleDbCommand();

                int intContactNo = 0;
                int.TryParse(request.requestDetails.contactNo, out intContactNo);

                // Each supplied field adds a SET fragment ending in a comma, plus its parameter,
                // in the same order as the fragments in the query, so positional binding lines up.
                // Null or empty fields leave their columns untouched.
                if (!String.IsNullOrEmpty(request.requestDetails.expirationDate) && accountType == 0)
                {
                    setExpiration = "[ExpirationDate] = @DbExpirationDate,";
                    command.Parameters.Add("@DbExpirationDate", OleDbType.Date).Value = DateTime.Parse(request.requestDetails.expirationDate);
                }
                if (!String.IsNullOrEmpty(request.requestDetails.zip) && accountType == 0)
                {
                    setZip = "[Zip] = @DbZip,";
                    command.Parameters.Add("@DbZip", OleDbType.VarChar).Value = request.requestDetails.zip;
                }
                if (!String.IsNullOrEmpty(request.requestDetails.cardHolderName))
                {
                    setName = "[Name] = @DbName,";
                    command.Parameters.Add("@DbName", OleDbType.VarChar).Value = request.requestDetails.cardHolderName;
                }
                if (!String.IsNullOrEmpty(request.requestDetails.description))
                {
                    setTokenDescription = "[TokenDescription] = @DbTokenDescription,";
                    command.Parameters.Add("@DbTokenDescription", OleDbType.VarChar).Value = request.requestDetails.description;
                }
                

                // Example: with only name and description supplied, the text is UPDATE [Tokens]
                // SET   [Name] = @DbName, [TokenDescription] = @DbTokenDescription, and the
                // trailing comma is stripped below.
                query = String.Format("UPDATE [Tokens] SET {0} {1} {2} {3}", setExpiration, setZip, setName, setTokenDescription); 
                // Only whitespace follows the last fragment, so LastIndexOf finds its trailing
                // comma. No comma at all means no field was supplied, so the UPDATE is skipped and
                // the method still reports success.
                int i = query.LastIndexOf(',');
                if (i >= 0)
                {
                    query = query.Remove(i, 1);
                    // @DbToken is added last because its placeholder is the last one in the
                    // finished text.
                    query = query + " WHERE [Token] = @DbToken";
                    command.Parameters.Add("@DbToken", OleDbType.VarChar).Value = request.requestDetails.token;
                    command.CommandText = query;
                    command.Connection = conn;
                    conn.Open();
                    command.ExecuteNonQuery();
                    conn.Close();
                }
            }
            response.error = "";
            response.data = "Token Update Successfully";
            response.isSuccessful = true;
            return response;
        }
        catch (Exception ex)
        {
            response.error = ex.Message;
            response.data = "An Error has occured, Token may not have been updated";
            return response;
        }
    }
    /// <summary>
    /// Sets a contact's DefaultToken from a raw JSON body, reading requestDetails.tokenId and
    /// requestDetails.contactNo. It first confirms that the token belongs to that contact, so
    /// another contact's token cannot become this one's default. A missing requestDetails object,
    /// or a value that cannot convert to int, throws and is reported through the catch block.
    /// </summary>
    public WebResponse SetContactDefaultToken(JObject RequestBody)
    {
        var response = new WebResponse();
        DataSet ds = new DataSet("dataset");
        try
        {
            using (DataTable dt = new DataTable())
            {
                using (OleDbConnection connection = new OleDbConnection(DataBase.GetConnectionString()))
                {
                    OleDbCommand command = new OleDbCommand("SELECT * FROM [Tokens] WHERE [TokenID] = @dbTokenId AND [ContactNo] = @contactNo", connection);
                    // The same JSON value is bound as text for this lookup and as an integer in
                    // the update below.
                    command.Parameters.Add("@dbTokenId", OleDbType.VarChar).Value = (String)RequestBody["requestDetails"]["tokenId"];
                    command.Parameters.Add("@contactNo", OleDbType.Integer).Value = (int)RequestBody["requestDetails"]["contactNo"];
                    OleDbDataAdapter adapter = new OleDbDataAdapter(command);
                    var results = adapter.Fill(dt);

                    if (results < 1)
                    {
                        response.error = "Token not found or the contact does not exist";
                        response.data = "Token or contact not found: TokenID: " + (String)RequestBody["requestDetails"]["tokenId"] + "contactNo: " + (String)RequestBody["requestDetails"]["contactNo"];
                        return response;
                    }
                }
            }

            using (OleDbConnection conn = new OleDbConnection(DataBase.GetConnectionString()))
            {
                OleDbCommand command = new OleDbCommand("UPDATE Contacts SET Contacts.DefaultToken=@tokenId WHERE ContactNo = @contactNo", conn);
                command.Parameters.Add("@tokenId", OleDbType.Integer).Value = (int)RequestBody["requestDetails"]["tokenId"];
                command.Parameters.Add("@contactNo", OleDbType.Integer).Value = (int)RequestBody["requestDetails"]["contactNo"];
                OleDbDataAdapter adapter = new OleDbDataAdapter(command);
                // Fill runs the UPDATE and manages the connection itself. The affected row count
                // is not checked, since the lookup above already found a token row for this
                // contact.
                adapter.Fill(ds, "dataset");
            }


            response.isSuccessful = true;
            response.data = "Successfully set default Token";
            return response;
        }
        catch (Exception ex)
        {
            response.error = ex.Message;
            response.data = "An Error has occured, Token not set as default.";
            return response;
        }
    }

}
