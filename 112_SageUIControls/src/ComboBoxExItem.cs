using System;

namespace Sage.UI.Controls
{
	/// <summary>
	/// Entry for ComboBoxEx: non-empty text, an icon index and an optional Tag.
	/// </summary>
	public class ComboBoxExItem
	{
		private object _tag = null;

		private string _text = string.Empty;
		/// <summary>
		/// -1 means no icon; any index outside the owner's ImageList draws text only.
		/// </summary>
		private int _imageIndex = -1;

		/// <summary>
		/// Leaves Text empty, which the Text setter and the other constructors refuse.
		/// </summary>
		public ComboBoxExItem()
		{
		}

		public ComboBoxExItem(string text, int imageIndex)
		{
			// Validate text.
			ValidateText(text);
			_text = text;

			// Set image.
			_imageIndex = imageIndex;
		}

		public ComboBoxExItem(string text) : this(text, -1)
		{
		}

		/// <summary>
		/// Represents the text displayed in the control's edit box.
		/// </summary>
		public string Text
		{
			get {return _text;}
			set 
			{
				ValidateText(value);					
				_text = value;					
			}
		}


		/// <summary>
		/// The image that is displayed for this item.
		/// An index to an image in the owning ComboBoxEx's ImageList.
		/// </summary>
		public int ImageIndex
		{
			get {return _imageIndex;}
			set {_imageIndex = value;}
		}

		/// <summary>
		/// This represents an arbitrary object that you can attached to the ComboBoxItem
		/// </summary>
		public object Tag
		{
			get {return _tag;}
			set {_tag = value;}
		}
		
		/// <summary>
		/// The list uses this string for matching and display, so it returns Text.
		/// </summary>
		public override string ToString()
		{
			return _text;
		}

		/// <summary>
		/// Validate that the text isn't null or empty.
		/// </summary>
		/// <param name="text"></param>
		private void ValidateText(string text)
		{			
			// Validate text.
			if (text == null || text.Length == 0)
			{
				string message = Strings.EmptyOrNullTextProvidedForComboBoxItem;
				throw new ArgumentNullException("text", message);
			}			
		}
	}
}
