/*
 * Builds an observable list of book entries, each made from two image paths and a title, so a
 * bound view can follow later additions or removals.
 */
using System.Collections.ObjectModel;


namespace CapstoneProjectAEReader.GUIs.LibraryGUI
{
	public class BookList : ObservableCollection<BookInfo>
	{
		/// <summary>
		/// The six fixed entries are added here, so every new instance starts with the same six
		/// items in this order.
		/// </summary>
		public BookList()
		{
            Add(new BookInfo("LocalImages/Cover.jpeg", "Image/Rating/5_Star.png", "Sword Art Online 2"));
            Add(new BookInfo("LocalImages/SkyRim.jpeg", "Image/Rating/4_Star.png", "The Elder Scrolls V: Skyrim"));
            Add(new BookInfo("LocalImages/MetalGear.jpg", "Image/Rating/2_Star.png", "Metal Gear Rising: Revengeance"));
            Add(new BookInfo("LocalImages/FireEmble.jpg", "Image/Rating/3_Star.png", "Fire Emblem: Awakening"));
            Add(new BookInfo("LocalImages/NiNoKuni.jpg", "Image/Rating/0_Star.png", "Ni no Kuni: Wrath of the White Witch"));
            Add(new BookInfo("LocalImages/LOL.jpeg", "Image/Rating/1_Star.png", "League of Legends"));
		}
	}
}
