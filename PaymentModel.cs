/*
 * Groups a gateway response, request details, a list of paid invoices and surcharge details
 * together.
 */
using System.Collections.Generic;

public class PaymentModel
{
    public gatewayResponse gatewayResponse { get; set; }
    public RequestDetails requestDetails { get; set; }
    public List<InvoiceDetails> invoicesPaid { get; set; }
    public SurchargeDetails surchargeDetails { get; set; }
}
