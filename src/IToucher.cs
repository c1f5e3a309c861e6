/// <summary>
/// What a touch can begin on; TouchManager sends the rest of the touch to Data.draggedCard.
/// </summary>
public interface IToucher {
	void OnTouchBegin ();
}
