/*
 * Declares plain data classes for JSON. gatewayResponse and its detail types describe a card
 * transaction result. InvoiceDetails and SurchargeDetails serve PaymentModelSavedCard.Root, and
 * PlanPayments down to InvoicePaid form the output shape built by PaymentsApi.GetPayments.
 * CustomEventArgs is an EventArgs that carries a text and an integer value.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;
using System.Data.OleDb;

/// <summary>
/// gatewayResponse takes responseCode as a string, unlike PaymentModelSavedCard.Root, and has no
/// request, invoice or surcharge sections.
/// </summary>
public class gatewayResponse
{
    public long transactionID { get; set; }
    public AmountDetails amountDetails { get; set; }
    public IssuerResponseDetails issuerResponseDetails { get; set; }
    public AccountDetails accountDetails { get; set; }
    public string actionGuid { get; set; }
    public bool isSuccessful { get; set; }
    public string responseCode { get; set; }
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
    public string token { get; set; }
    public string customerId { get; set; }
    public string contactId { get; set; }
    public string invoiceNumber { get; set; }
    public string merchantId { get; set; }
}

public class InvoiceDetails
{
    /// <summary>
    /// Json.NET writes property names as declared, so this invoiceID and InvoicePaid's invoiceId
    /// appear with different casing in output.
    /// </summary>
    public string invoiceID { get; set; }
    public string invoiceNumber { get; set; }
    public decimal paymentAmount { get; set; }
}

public class SurchargeDetails
{
    public string surchargeEnable { get; set; }
    public string surchargeType { get; set; }
    public string surchargeRate { get; set; }
    public string surchargeText { get; set; }
    public string surchargeAmount { get; set; }
}

public class PlanPayments
{
    public List<PlanPayment> payments { get; set; }
}

public class PlanPayment
{
    /// <summary>
    /// GetPayments fills transactionID from Payments.Reference, customerCode from CusNo and
    /// customerName from the customer's Name, all as strings.
    /// </summary>
    public string transactionID { get; set; }
    public DateTime createDate { get; set; }
    public string customerName { get; set; }
    public string customerCode { get; set; }
    public PlanAmountDetails amountDetails { get; set; }
    public List<InvoicePaid> invoicesPaid { get; set; }
}

public class PlanAmountDetails
{
    /// <summary>
    /// paymentAmount is the whole payment's Payments.Amount, with surchargeAmount kept separate;
    /// the per-invoice split lives in InvoicePaid.paymentAmount.
    /// </summary>
    public decimal paymentAmount { get; set; }
    public decimal surchargeAmount { get; set; }
}

public class InvoicePaid
{
    /// <summary>
    /// One InvoicePaid is created for each joined PayApplied row, holding the job's JobID, its
    /// JobNo and the amount applied.
    /// </summary>
    public string invoiceId { get; set; }
    public string invoiceNumber { get; set; }
    public decimal paymentAmount { get; set; }
}

public class CustomEventArgs : EventArgs
{
    public CustomEventArgs(string s, int n)
    {
        txt = s;
        val = n;
    }
    /// <summary>
    /// The fields are public and writable, so the values set by the constructor can be changed
    /// later.
    /// </summary>
    public String txt;
    public Int32 val;
}
