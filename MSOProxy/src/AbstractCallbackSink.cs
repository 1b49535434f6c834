/*
 * Adapts the native MSO.callback_target interface to abstract Fire* methods. Each interface member
 * is implemented explicitly and forwards its arguments unchanged to the matching Fire* method that
 * a subclass supplies. The two image callbacks first turn the raw pixel buffer into a Bitmap
 * through ToBitmap.
 */
namespace MSOProxy 
{
	using System;
	using System.Drawing;

	/// <summary>
	/// Receives the native sink's callbacks on the capturing thread and hands each to a Fire* method;
	/// images arrive as 8-bit grey rows and are handed on as bitmaps.
	/// </summary>
	public abstract class AbstractCallbackSink : MSO.callback_target
	{
		/// <summary>
		/// These are internal abstract, so only a class in this assembly can override them and so
		/// derive from this sink.
		/// </summary>
		internal abstract void FireFingerCommand ( int cmd );
		internal abstract void FireCodeQuality ( int quality );
		internal abstract void FireDetectQuality ( int quality );
		internal abstract void FireEnrollment ( int currentFP, int totalFP, int currentFinger, int totalFingers );
		internal abstract void FireLowImage ( Bitmap img );
		internal abstract void FireFinalImage ( Bitmap img );
		internal abstract void FireHandleError ( string msg );

		void MSO.callback_target.finger_command ( int cmd ) { FireFingerCommand(cmd); }
		void MSO.callback_target.code_quality ( int quality ) { FireCodeQuality(quality); }
		void MSO.callback_target.detect_quality ( int quality ) { FireDetectQuality(quality); }
		void MSO.callback_target.enrollment ( int currentFP, int totalFP, int currentFinger, int totalFingers )
		{
			FireEnrollment(currentFP, totalFP, currentFinger, totalFingers);
		}
		void MSO.callback_target.low_image ( byte[] pixels, int width, int height ) { FireLowImage(ToBitmap(pixels, width, height)); }
		void MSO.callback_target.final_image ( byte[] pixels, int width, int height ) { FireFinalImage(ToBitmap(pixels, width, height)); }
		void MSO.callback_target.handle_error ( string msg ) { FireHandleError(msg); }

		/// <summary>
		/// The buffer is read row by row, one byte per pixel at index y * width + x, and that byte
		/// is copied into red, green and blue alike; for example, with width 4, pixel (1, 2) reads
		/// index 9. A buffer shorter than width * height throws IndexOutOfRangeException.
		/// </summary>
		static Bitmap ToBitmap ( byte[] pixels, int width, int height )
		{
			var img = new Bitmap(width, height);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
					img.SetPixel(x, y, Color.FromArgb(pixels[y * width + x], pixels[y * width + x], pixels[y * width + x]));
			return img;
		}
	}
}
