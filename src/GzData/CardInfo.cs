namespace GzData
{
	/// <summary>
	/// A card's state as one undo step keeps it, for Card.setRestoreHistory.
	/// </summary>
	public class CardInfo
	{
		public int status;
		public int slotNum;
		public int col, row;
		public bool isOpened;
		public float x, y, z;
		public int originIndex;
	}
}
