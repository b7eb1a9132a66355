// Stand-in for Renvaren.Controls.ImageListEx: an image list of any colour depth; images are scaled to ImageSize.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Renvaren.Controls
{
	public class ImageListEx : Component, ISupportInitialize
	{
		/// <summary>Designer code brackets its settings with BeginInit/EndInit; nothing waits for the end.</summary>
		public void BeginInit() { }

		public void EndInit() { }

		readonly ImageCollection images;

		public ImageListEx()
		{
			images = new ImageCollection(this);
		}

		/// <summary>Size the images are kept at; empty keeps each image's own size.</summary>
		public Size ImageSize { get; set; }
		public SizeF AutoScaleDimensions { get; set; }
		public ImageCollection Images { get { return images; } }

		public class ImageCollection : Collection<Image>
		{
			readonly ImageListEx owner;

			internal ImageCollection(ImageListEx owner) { this.owner = owner; }

			protected override void InsertItem(int index, Image item) { base.InsertItem(index, owner.Fit(item)); }
			protected override void SetItem(int index, Image item) { base.SetItem(index, owner.Fit(item)); }
		}

		Image Fit(Image img)
		{
			Size s = ImageSize;
			if (img == null || s.Width <= 0 || s.Height <= 0 || img.Size == s) return img;
			Bitmap b = new Bitmap(s.Width, s.Height);
			using (Graphics g = Graphics.FromImage(b))
			{
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.DrawImage(img, new Rectangle(0, 0, s.Width, s.Height), new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
			}
			return b;
		}
	}
}
