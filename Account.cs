/*
 * Plain request shapes for adding or updating a contact's stored payment token. Each Root wraps
 * one RequestDetails, so a serialized body nests the fields under requestDetails. The add shape
 * also carries account type, last four, provider, account and routing fields that the update shape
 * lacks.
 */
using System.Web;

public class ContactAddTokenModel
{
    public ContactAddTokenModel()
    {
    }

    public class RequestDetails
    {
        public RequestDetails()
        {
            // Only description and makeDefault get defaults here; every other string stays null
            // until it is set.
            this.description = "";
            this.makeDefault = false;
        }
        public string contactNo { get; set; }
        public string cardHolderName { get; set; }
        public string expirationDate { get; set; }
        public string token { get; set; }
        public int AccountType { get; set; }
        public string LastFour { get; set; }
        public string Provider { get; set; }
        public string zip { get; set; }
        public string AccountNumber { get; set; }
        public string RoutingNumber { get; set; }
        public string description { get; set; }
        public bool makeDefault { get; set; }
    }

    public class Root
    {
        public RequestDetails requestDetails { get; set; }
    }
}

public class ContactUpdateTokenModel
{
    public ContactUpdateTokenModel()
    {
    }

    /// <summary>
    /// This class has no constructor, so description starts as null here rather than "".
    /// </summary>
    public class RequestDetails
    {
        public string contactNo { get; set; }
        public string token { get; set; }
        public string cardHolderName { get; set; }
        public string expirationDate { get; set; }
        public string zip { get; set; }
        public string description { get; set; }
        public bool makeDefault { get; set; }
    }

    public class Root
    {
        public RequestDetails requestDetails { get; set; }
    }

}
