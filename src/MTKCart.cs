/// <summary>
/// Describes one undo step: the cell and its stake, the row or column index for line bets, or a Qty
/// of 1 for repeat and 2 for double.
/// </summary>
public struct MTKCart
{
	public MatkaBetButtonScript Button;
	public int Qty;
	public int Index;
	public MTKCart(MatkaBetButtonScript Button, int Qty, int Index = 0)
	{
		this.Button = Button;
		this.Qty = Qty;
		this.Index = Index;
	}
}
