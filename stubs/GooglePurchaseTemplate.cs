// Stand-in for the billing plug-in's purchase data: the fields PacketVerifyGoogleInApp reads.
public class GooglePurchaseTemplate
{
	public string orderId;
	public string packageName;
	public string SKU;
	public string developerPayload;
	public string signature;
	public string token;
	public long time;
	public int state;
	public string originalJson;
}
