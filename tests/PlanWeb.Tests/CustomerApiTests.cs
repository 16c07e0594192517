/*
 * Runs CustomerApi against a TestSite seeded by SQL with customers 5 and 6, three contacts and
 * contact tokens. Add and Update wrap a fragment of request details in a requestDetails object and
 * deserialize it into the token models before calling the API. Column asserts that a call
 * succeeded before it joins one column of the call's JSON rows. Each fact seeds its own site
 * before it makes a CustomerApi, and contacts are numbered in insert order: Ann 1, Pat 2, Wes 3.
 */
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

// CustomerApi as a caller uses it: each answer a WebResponse whose data is JSON, or an error text.
public class CustomerApiTests
{
    static TestSite Customers()
    {
        TestSite site = new TestSite();
        // Customer 5's BuyerNo 1 and PayerNo 2 point at Ann and Pat, which the list shows as buyer
        // and payer. Customer 6 has neither, so its three name fields come back empty.
        site.Sql("INSERT INTO Customers (CusNo, Name, BuyerNo, PayerNo, ParentNo) VALUES (5, 'Acme', 1, 2, 0), (6, 'Acme West', 0, 0, 5)");
        site.Sql("INSERT INTO Contacts (CusNo, First, Last, Email) VALUES (5, 'Ann', 'Buyer', 'ann@acme.example'), (5, 'Pat', 'Payer', 'pat@acme.example'), "
            + "(6, 'Wes', 'West', 'wes@acme.example')");
        return site;
    }

    static WebResponse Add(string sDetails)
    {
        // Json.NET reads the unquoted names and single-quoted strings that the fragments are
        // written with.
        return new CustomerApi().AddContactToken(JsonConvert.DeserializeObject<ContactAddTokenModel.Root>("{requestDetails:{" + sDetails + "}}"));
    }

    static WebResponse Update(string sDetails)
    {
        return new CustomerApi().UpdateContactToken(JsonConvert.DeserializeObject<ContactUpdateTokenModel.Root>("{requestDetails:{" + sDetails + "}}"));
    }

    static string Column(WebResponse response, string sColumn)
    {
        // A failed call stops here with its error text as the message, rather than failing later
        // when an error is parsed as JSON.
        Assert.True(response.isSuccessful, response.error);
        return string.Join(",", JArray.Parse(response.data).Select(row => (string)row[sColumn]));
    }

    [Fact]
    public void CustomersAndContactsComeBackAsJson()
    {
        Customers();
        CustomerApi api = new CustomerApi();
        // the seeded template customer 10 has status 2 and stays out
        Assert.Equal("5 Acme Ann Buyer Pat Payer pat@acme.example|6 Acme West   ",
            string.Join("|", JArray.Parse(api.GetCustomerList().data).Select(c => c["CusNo"] + " " + c["Name"] + " " + c["BuyerName"] + " " + c["PayerName"] + " " + c["payerEmail"])));
        Assert.Equal("Acme West", Column(api.GetCustomer(6), "Name"));
        // No rows join to the empty string, so GetCustomer gives nothing for the template
        // customer.
        Assert.Equal("", Column(api.GetCustomer(10), "Name"));
        Assert.Equal("Ann Buyer,Pat Payer", Column(api.GetContactList("5"), "FullName"));
        // The e-mail match ignores case. Given together with customer 5, Wes's address, which
        // belongs to customer 6, finds nothing.
        Assert.Equal("3", Column(api.GetContactList("", "WES@acme.example"), "ContactNo"));
        Assert.Equal("", Column(api.GetContactList("5", "wes@acme.example"), "ContactNo"));
    }

    [Fact]
    public void ContactTokensAreAddedListedUpdatedAndRemoved()
    {
        TestSite site = Customers();
        CustomerApi api = new CustomerApi();
        Assert.Equal("Successfully added Token", Add("contactNo:'1',cardHolderName:'Ann Buyer',expirationDate:'12/31/2027',token:'tok-card',AccountType:0,LastFour:'1111',Provider:'ElsaVex',zip:'12345',makeDefault:true").data);
        Assert.Equal("Successfully added Token", Add("contactNo:'1',cardHolderName:'Ann Buyer',token:'tok-bank',AccountType:1,LastFour:'2222',Provider:'ElsaVex',zip:'99999',description:'checking'").data);
        Assert.Equal("Successfully added Token", Add("contactNo:'3',cardHolderName:'Wes West',expirationDate:'01/31/2026',token:'tok-wes',AccountType:0,LastFour:'3333',Provider:'ElsaVex'").data);
        // The card's date comes back as 2027-12-31T00:00:00 and its missing description as empty
        // text. The bank token, AccountType 1, keeps no zip: its 99999 comes back null.
        Assert.Equal("[{\"TokenID\":1,\"ContactNo\":1,\"Name\":\"Ann Buyer\",\"ExpirationDate\":\"2027-12-31T00:00:00\",\"Token\":\"tok-card\",\"AccountType\":0,\"LastFour\":\"1111\",\"Provider\":\"ElsaVex\",\"Zip\":\"12345\",\"TokenDescription\":\"\",\"IsDefault\":1},"
            + "{\"TokenID\":2,\"ContactNo\":1,\"Name\":\"Ann Buyer\",\"ExpirationDate\":null,\"Token\":\"tok-bank\",\"AccountType\":1,\"LastFour\":\"2222\",\"Provider\":\"ElsaVex\",\"Zip\":null,\"TokenDescription\":\"checking\",\"IsDefault\":0}]",
            api.GetContactTokenList(1).data);
        Assert.Equal("tok-card,tok-bank,tok-wes", Column(api.GetCustomerTokenList(5), "Token") + "," + Column(api.GetCustomerTokenList(6), "Token"));
        Assert.Equal("1111", Column(api.GetContactList("", "ann@acme.example"), "LastFour"));

        // a bank token takes no zip
        Assert.Equal("Token Update Successfully", Update("contactNo:'1',token:'tok-bank',cardHolderName:'Ann B Buyer',zip:'11111',makeDefault:true").data);
        // Only the bank token's name changes. Its zip stays null, which joins as nothing after the
        // comma, and the default moves to it: 0,1.
        Assert.Equal("Ann Buyer,Ann B Buyer|12345,|0,1", Column(api.GetContactTokenList(1), "Name") + "|" + Column(api.GetContactTokenList(1), "Zip") + "|" + Column(api.GetContactTokenList(1), "IsDefault"));
        // only the default changes
        Assert.Equal("Token Update Successfully", Update("contactNo:'1',token:'tok-card',makeDefault:true").data);
        Assert.Equal("1,0", Column(api.GetContactTokenList(1), "IsDefault"));
        // tokenId goes as text and contactNo as a number; afterwards Ann's contact row shows token
        // 1 as DefaultTokenID.
        Assert.Equal("Successfully set default Token", api.SetContactDefaultToken(JObject.Parse("{requestDetails:{tokenId:'1',contactNo:1}}")).data);
        Assert.Equal("1", Column(api.GetContactList("", "ann@acme.example"), "DefaultTokenID"));
        Assert.Equal("Token successfully removed", api.RemoveContactToken("tok-card").data);
        Assert.Equal("tok-bank", Column(api.GetContactTokenList(1), "Token"));
        // Removing the default token sets Contacts.DefaultToken back to 0.
        Assert.Equal(0, DataBase.GetFieldI("SELECT DefaultToken FROM Contacts WHERE ContactNo = 1"));
    }

    [Fact]
    public void BadTokenRequestsAnswerAnErrorAndChangeNothing()
    {
        Customers();
        CustomerApi api = new CustomerApi();
        // This first add succeeds, so the same token sent again in answers[0] is a duplicate.
        Add("contactNo:'1',token:'tok-bank',AccountType:1");
        WebResponse[] answers = {
            Add("contactNo:'1',token:'tok-bank',AccountType:1"),
            Add("contactNo:'9',token:'tok-x',AccountType:1"),
            Add("contactNo:'1',token:'tok-y',AccountType:0,expirationDate:'someday'"),
            Update("token:'tok-none',cardHolderName:'X'"),
            Update("token:'tok-bank',cardHolderName:'X',makeDefault:true"),
            api.SetContactDefaultToken(JObject.Parse("{requestDetails:{tokenId:'1',contactNo:3}}")),
            api.RemoveContactToken("tok-none") };
        // Contact 9 does not exist, and the text date fails with an error whose wording is not
        // pinned. An unknown token is reported before the missing contact number, and contact 3
        // does not own token 1.
        Assert.Equal("Duplicate Token not added.|Token not added.|" + answers[2].error + "|Token not found|Missing contact number field|Token not found or the contact does not exist|Token not found or the contact does not exist",
            string.Join("|", answers.Select(a => a.isSuccessful ? "ok" : a.error)));
        Assert.NotEqual("", answers[2].error);
        // The only token row is the first add's, with no name given, so none of the refused calls
        // wrote anything.
        Assert.Equal("[{\"ContactNo\":1,\"Token\":\"tok-bank\",\"Name\":null}]", JArray.FromObject(DataBase.GetDataTable("SELECT ContactNo, Token, Name FROM Tokens")).ToString(Formatting.None));
        Assert.Equal(0, DataBase.GetFieldI("SELECT Sum(DefaultToken) FROM Contacts"));
    }
}
