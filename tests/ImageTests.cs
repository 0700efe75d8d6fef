/*
 * Checks images through their PPM bytes: blank images, loading and saving files, and legend icons
 * drawn alone or into another image, plus the errors each case rejects.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

public class ImageTests {
  /// <summary>
  /// Header of a binary PPM for a 4x4 image with 255 as the largest sample; three bytes per pixel
  /// follow it.
  /// </summary>
  static readonly byte[] Header = Encoding.ASCII.GetBytes("P6\n4 4\n255\n");

  [Fact]
  public void ImageEncodesWritesSavesAndLoadsBack() {
    using var blank = new imageObj(4, 4, null, null);
    Assert.Equal((4, 4), (blank.width, blank.height));
    Assert.NotNull(blank.format);
    Assert.Null(blank.imagepath);
    byte[] bytes = blank.getBytes();
    Assert.Equal(Header, bytes.Take(Header.Length));
    // A blank image is white: all 4 * 4 * 3 = 48 samples are 255.
    Assert.Equal(Enumerable.Repeat((byte)255, 4 * 4 * 3), bytes.Skip(Header.Length));
    using var stream = new MemoryStream();
    blank.write(stream);
    Assert.Equal(bytes, stream.ToArray());

    string path = Path.GetTempFileName();
    byte[] ppm = Encoding.ASCII.GetBytes("P6\n2 1\n255\n").Concat(new byte[] { 1, 2, 3, 4, 5, 6 }).ToArray();
    File.WriteAllBytes(path, ppm);
    using var loaded = new imageObj(0, 0, null, path);
    Assert.Equal((2, 1), (loaded.width, loaded.height));
    Assert.Equal(ppm, loaded.getBytes());
    File.Delete(path);
    // The file is deleted first so the comparison sees only what save wrote.
    loaded.save(path, null);
    Assert.Equal(ppm, File.ReadAllBytes(path));
    File.Delete(path);
  }

  [Fact]
  public void LegendIconsAreBlackBoxes() {
    using var map = new mapObj();
    using var layer = new layerObj();
    var c = new classObj(layer);
    using var icon = c.createLegendIcon(map, layer, 3, 2);
    Assert.Equal((3, 2), (icon.width, icon.height));
    // The icon's 3 * 2 * 3 = 18 pixel bytes after its header are all zero, that is black.
    Assert.Equal(new byte[3 * 2 * 3], icon.getBytes().Skip("P6\n3 2\n255\n".Length));

    using var dst = new imageObj(4, 4, null, null);
    Assert.Equal(0, c.drawLegendIcon(map, layer, 2, 2, dst, 1, 2));
    byte[] pixels = dst.getBytes().Skip(Header.Length).ToArray();
    for (int y = 0; y < 4; y++)
      for (int x = 0; x < 4; x++)
        Assert.Equal(x >= 1 && x <= 2 && y >= 2 ? 0 : 255, pixels[(y * 4 + x) * 3]);
  }

  [Fact]
  public void ImagesAndIconsRejectBadFilesSizesMapsAndBoxes() {
    using var c = new classObj(null);
    using var dst = new imageObj(4, 4, null, null);
    string notPpm = Path.GetTempFileName();
    File.WriteAllText(notPpm, "GIF89a");
    var cases = new (Action call, string message)[] {
      (() => new imageObj(1, 1, null, "/no/such/icon.ppm"), "new_imageObj(): cannot open /no/such/icon.ppm"),
      (() => new imageObj(1, 1, null, notPpm), $"new_imageObj(): {notPpm} is not a PPM image"),
      (() => new imageObj(0, 5, null, null), "new_imageObj(): invalid image size 0x5"),
      (() => c.createLegendIcon(null, null, 2, 2), "classObj_createLegendIcon(): a map is required"),
      (() => c.drawLegendIcon(null, null, 2, 2, dst, 3, 0), "classObj_drawLegendIcon(): the 2x2 box at (3, 0) does not lie inside the 4x4 image"),
    };
    foreach (var (call, message) in cases) Assert.Equal(message, Assert.Throws<ApplicationException>(call).Message);
    File.Delete(notPpm);
    // The rejected draw left the target all white.
    Assert.Equal(Enumerable.Repeat((byte)255, 4 * 4 * 3), dst.getBytes().Skip(Header.Length));
  }
}
