/// <summary>
/// The settings of PlanWeb.pp that PlanEdit posts to Listener.aspx (see WebUser).
/// </summary>
public class PlanWebPP
{
    private int _UserNo = 0;
    public int UserNo { get { return _UserNo; } set { _UserNo = value > 0 ? value : 0; } }     // never the -1 of WebUser.PlanWinUserNo
    public int CanDo = 0;               // WebUser.CAN_VIEW, CAN_XML, IS_DEMO bits
    public string MerchantIds = "";     // comma separated
    public long Ticks = 0;              // end date
    public string Errors = "";          // found by WebUser.CheckPlanWebPP
}
