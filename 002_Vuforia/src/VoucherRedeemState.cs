/// <summary>
/// Four redemption states of a voucher, numbered 0 to 3 in order.
/// </summary>
public enum VoucherRedeemState
{
	AVAILABLE,
	REDEEMED,
	EXPIRED,
	UNAVAILABLE
};
