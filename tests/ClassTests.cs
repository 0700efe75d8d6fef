/*
 * Exercises the class wrapper against the native library: ownership by a layer, property round
 * trips, deep cloning, expression and text, metadata order, and style insertion, movement and
 * removal. Failures arrive as pending exceptions and are checked by exact message, with the styles
 * compared before and after.
 */
using System;
using System.Linq;
using Xunit;

public class ClassTests {
  /// <summary>
  /// Lists each style's native handle in order, so style order can be compared by identity without
  /// reading style fields.
  /// </summary>
  static IntPtr[] Styles(classObj c) {
    return Enumerable.Range(0, c.numstyles).Select(i => styleObj.getCPtr(c.getStyle(i)).Handle).ToArray();
  }

  [Fact]
  public void ClassHoldsPropertiesBelongsToItsLayerAndClones() {
    using var layer = new layerObj();
    var owned = new classObj(layer);
    Assert.Equal(layerObj.getCPtr(layer).Handle, layerObj.getCPtr(owned.layer).Handle);
    owned.status = 1;
    owned.name = "roads";
    // Taking the raw handle before Dispose lets the test re-wrap it without ownership; reading it
    // afterwards shows the layer, not the managed class, keeps the native class alive.
    IntPtr handle = classObj.getCPtr(owned).Handle;
    owned.Dispose();
    var survivor = new classObj(handle, false);
    Assert.Equal((1, "roads"), (survivor.status, survivor.name));

    using var c = new classObj(null);
    Assert.Null(c.layer);
    c.name = "rivers"; c.title = "Rivers"; c.template = "river.html"; c.keyimage = "river.png";
    c.type = 2; c.status = 1; c.debug = 3; c.minscale = 1000; c.maxscale = 50000;
    Assert.Equal(("rivers", "Rivers", "river.html", "river.png"), (c.name, c.title, c.template, c.keyimage));
    Assert.Equal((2, 1, 3, 1000.0, 50000.0), (c.type, c.status, c.debug, c.minscale, c.maxscale));
    c.label = survivor.label;
    Assert.NotEqual(labelObj.getCPtr(survivor.label).Handle, labelObj.getCPtr(c.label).Handle);

    c.setMetaData("k", "1");
    using var style = new styleObj();
    c.insertStyle(style, -1);
    using var copy = c.clone();
    copy.name = "canals";
    copy.setMetaData("k", "2");
    // The removed style comes back owned, so it is disposed at once; only the copy loses a style.
    copy.removeStyle(0).Dispose();
    Assert.Equal(("rivers", "1", 1), (c.name, c.getMetaData("k"), c.numstyles));
    Assert.Equal(("canals", "2", 0), (copy.name, copy.getMetaData("k"), copy.numstyles));
  }

  [Fact]
  public void ClassStoresAndClearsExpressionAndText() {
    using var c = new classObj(null);
    Assert.Equal(0, c.setExpression("([pop] > 1000)"));
    Assert.Equal(0, c.setText("[name]"));
    Assert.Equal(("([pop] > 1000)", "[name]"), (c.getExpressionString(), c.getTextString()));
    c.setExpression(null);
    c.setText(null);
    Assert.Null(c.getExpressionString());
    Assert.Null(c.getTextString());
  }

  [Fact]
  public void ClassMetadataIsSetReadAndWalkedInOrder() {
    using var c = new classObj(null);
    c.setMetaData("b", "2");
    c.setMetaData("a", "1");
    c.setMetaData("c", "3");
    Assert.Equal("1", c.getMetaData("a"));
    Assert.Null(c.getMetaData("absent"));
    var keys = new System.Collections.Generic.List<string>();
    for (string k = c.getFirstMetaDataKey(); k != null; k = c.getNextMetaDataKey(k)) keys.Add(k);
    Assert.Equal(new[] { "b", "a", "c" }, keys);
    Assert.Equal((3, "3"), (c.metadata.numitems, c.metadata.get("c", null)));
    using var more = new hashTableObj();
    more.set("d", "4");
    c.metadata = more;
    Assert.Equal(("4", "2"), (c.getMetaData("d"), c.getMetaData("b")));
  }

  [Fact]
  public void ClassStylesAreInsertedMovedAndRemoved() {
    using var c = new classObj(null);
    using var s = new styleObj();
    Assert.Equal(0, c.insertStyle(s, -1));
    Assert.Equal(1, c.insertStyle(s, -1));
    Assert.Equal(0, c.insertStyle(s, 0));
    Assert.Equal(3, c.numstyles);
    var h = Styles(c);
    // The inserted style's own handle is absent because each insert stores a copy.
    Assert.DoesNotContain(styleObj.getCPtr(s).Handle, h);
    // Starting from h0 h1 h2, moving index 2 up swaps it with index 1, giving h0 h2 h1; moving
    // index 0 down then gives h2 h0 h1.
    Assert.Equal(0, c.moveStyleUp(2));
    Assert.Equal(new[] { h[0], h[2], h[1] }, Styles(c));
    Assert.Equal(0, c.moveStyleDown(0));
    Assert.Equal(new[] { h[2], h[0], h[1] }, Styles(c));
    // Index 1 holds h0 at this point, so that is the style handed back.
    using var removed = c.removeStyle(1);
    Assert.Equal(h[0], styleObj.getCPtr(removed).Handle);
    Assert.Equal(new[] { h[2], h[1] }, Styles(c));
  }

  [Fact]
  public void ClassRejectsBadStyleIndexesAndStaysUnchanged() {
    using var c = new classObj(null);
    using var s = new styleObj();
    c.insertStyle(s, -1);
    c.insertStyle(s, -1);
    var before = Styles(c);
    var cases = new (Action call, string message)[] {
      (() => c.getStyle(2), "classObj_getStyle(): invalid style index 2"),
      (() => c.insertStyle(s, 3), "classObj_insertStyle(): invalid style index 3"),
      (() => c.removeStyle(-1), "classObj_removeStyle(): invalid style index -1"),
      (() => c.moveStyleUp(0), "classObj_moveStyleUp(): cannot move style 0 to -1"),
      (() => c.moveStyleDown(1), "classObj_moveStyleDown(): cannot move style 1 to 2"),
    };
    // Each call must throw ApplicationException with exactly this text, which names the bad index
    // or the position a move would reach.
    foreach (var (call, message) in cases) Assert.Equal(message, Assert.Throws<ApplicationException>(call).Message);
    // Equal handles show no failed call inserted, removed or reordered a style.
    Assert.Equal(before, Styles(c));
  }
}
