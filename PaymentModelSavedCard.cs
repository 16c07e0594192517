/*
 * Describes the JSON shape of a card transaction result as nested classes, with Root as the
 * top-level object holding amounts, issuer response, card account, request echo, paid invoices and
 * surcharge details. The nested types repeat top-level classes of the same names. Inside this
 * class the nested versions take precedence, and outside code must qualify them, as in
 * PaymentModelSavedCard.AmountDetails.
 */
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;
using System.Data.OleDb;
using System.Security.Cryptography;

/// <summary>
/// Summary description for PaymentModelSavedCard
/// </summary>
public class PaymentModelSavedCard
{
	public PaymentModelSavedCard()
	{
		
	}

    public class AmountDetails
    {
        public decimal attemptedSubtotalAmount { get; set; }
        public decimal appliedSubtotalAmount { get; set; }
        public decimal attemptedTaxAmount { get; set; }
        public decimal appliedTaxAmount { get; set; }
        public decimal attemptedTipAmount { get; set; }
        public decimal appliedTipAmount { get; set; }
        public decimal attemptedTotalAmount { get; set; }
        public decimal approvedTotalAmount { get; set; }
    }

    public class IssuerResponseDetails
    {
        public string issuerResponseCode { get; set; }
        public string issuerResponseDescription { get; set; }
        public string avsResponseCode { get; set; }
        public string avsResponseDescription { get; set; }
        public string authCode { get; set; }
        public int processingNetwork { get; set; }
    }

    public class AccountDetails
    {
        public int paymentMethod { get; set; }
        public string cardBIN { get; set; }
        public string paymentAccountLast4 { get; set; }
        public string nameOnAccount { get; set; }
        public int expirationMonth { get; set; }
        public int expirationYear { get; set; }
        public int cardEntryMethod { get; set; }
    }

    public class RequestDetails
    {
        /// <summary>
        /// Unlike the top-level RequestDetails, this one also carries authenticationKey, typed
        /// object so it accepts whatever JSON value appears there.
        /// </summary>
        public object authenticationKey { get; set; }
        public string token { get; set; }
        public string customerId { get; set; }
        public string contactId { get; set; }
        public string invoiceNumber { get; set; }
        public string merchantId { get; set; }
    }

    public class Root
    {
        public long transactionID { get; set; }
        public AmountDetails amountDetails { get; set; }
        public IssuerResponseDetails issuerResponseDetails { get; set; }
        public AccountDetails accountDetails { get; set; }
        public string actionGuid { get; set; }
        public bool isSuccessful { get; set; }
        /// <summary>
        /// responseCode is an int here, while gatewayResponse declares it as a string.
        /// </summary>
        public int responseCode { get; set; }
        public List<object> responseDetails { get; set; }
        public int durationInMilliseconds { get; set; }
        public RequestDetails requestDetails { get; set; }
        /// <summary>
        /// No nested InvoiceDetails exists, so this list uses the top-level InvoiceDetails class,
        /// whereas SurchargeDetails resolves to the nested one below.
        /// </summary>
        public List<InvoiceDetails> invoicesPaid { get; set; }
        public SurchargeDetails surchargeDetails { get; set; }
    }

    public class SurchargeDetails
    {
        /// <summary>
        /// All surcharge values, including rate and amount, are strings, so any arithmetic on them
        /// needs parsing first.
        /// </summary>
        public string surchargeEnable { get; set; }
        public string surchargeType { get; set; }
        public string surchargeRate { get; set; }
        public string surchargeText { get; set; }
        public string surchargeAmount { get; set; }
    }
}
