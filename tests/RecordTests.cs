/*
 * Covers the smaller native records one by one: hash tables, colours, error records, font sets,
 * int arrays and label caches, including the errors and absent values each reports.
 */
using System;
using Xunit;

public class RecordTests {
  [Fact]
  public void HashTableSetsGetsWalksRemovesAndClears() {
    using var t = new hashTableObj();
    Assert.Equal(0, t.set("b", "1"));
    t.set("a", "2");
    // Setting b again replaces its value without adding a key or moving it, so two items remain
    // and b is still walked first.
    t.set("b", "3");
    Assert.Equal(2, t.numitems);
    Assert.Equal("3", t.get("b", "none"));
    Assert.Equal("b", t.nextKey(null));
    Assert.Equal("a", t.nextKey("b"));
    Assert.Null(t.nextKey("a"));
    Assert.Equal(0, t.remove("b"));
    Assert.Equal("a", t.nextKey(null));
    t.clear();
    Assert.Equal(0, t.numitems);
    Assert.Null(t.nextKey(null));
  }

  [Fact]
  public void HashTableRejectsBadKeysAndReportsAbsentOnes() {
    using var t = new hashTableObj();
    Assert.Equal("hashTableObj_set(): key is null or empty", Assert.Throws<ApplicationException>(() => t.set(null, "v")).Message);
    Assert.Equal("hashTableObj_set(): key is null or empty", Assert.Throws<ApplicationException>(() => t.set("", "v")).Message);
    Assert.Equal(0, t.numitems);
    Assert.Equal("none", t.get("absent", "none"));
    // remove reports an absent key by returning 1 instead of throwing.
    Assert.Equal(1, t.remove("absent"));
  }

  [Fact]
  public void ColorTakesComponentsRgbAndHex() {
    using var c = new colorObj(10, 20, 30, 4);
    Assert.Equal((10, 20, 30, 4), (c.red, c.green, c.blue, c.pen));
    c.setRGB(1, 2, 255);
    Assert.Equal("#0102ff", c.toHex());
    Assert.Equal(0, c.setHex("#A0b1C2"));
    // Hex pairs A0, b1 and C2 give 160, 177 and 194 whatever their case.
    Assert.Equal((160, 177, 194), (c.red, c.green, c.blue));
    Assert.Equal("#a0b1c2", c.toHex());
  }

  [Fact]
  public void ColorRejectsBadHexAndOutOfRangeRgb() {
    using var c = new colorObj(1, 2, 3, 0);
    Assert.Equal("colorObj_setHex(): expected '#' and six hex digits", Assert.Throws<ApplicationException>(() => c.setHex("12345")).Message);
    // A non-hex digit fails too; only the exception type is checked here.
    Assert.Throws<ApplicationException>(() => c.setHex("#12345g"));
    Assert.Equal("colorObj_setRGB(): red, green and blue must each lie in 0..255", Assert.Throws<ApplicationException>(() => c.setRGB(300, 0, 0)).Message);
    // The colour set at construction survives every rejected call.
    Assert.Equal("#010203", c.toHex());
  }

  [Fact]
  public void ErrorRecordHoldsCodeRoutineAndMessage() {
    using var e = new errorObj();
    Assert.Equal((0, "", ""), (e.code, e.routine, e.message));
    e.code = 5;
    e.routine = "msLoadMap";
    e.message = "no such file";
    Assert.Equal((5, "msLoadMap", "no such file"), (e.code, e.routine, e.message));
    Assert.Null(e.next());
  }

  [Fact]
  public void FontSetCopiesAndReplacesItsFonts() {
    using var f = new fontSetObj();
    Assert.Null(f.filename);
    using var t = new hashTableObj();
    t.set("sans", "sans.ttf");
    t.set("serif", "serif.ttf");
    // The font set takes a copy, so mono, added to t afterwards, is not counted.
    f.fonts = t;
    t.set("mono", "mono.ttf");
    Assert.Equal(2, f.numfonts);
    Assert.Equal("serif.ttf", f.fonts.get("serif", null));
    using var one = new hashTableObj();
    one.set("mono", "mono.ttf");
    // A second assignment replaces the fonts outright, so sans is gone.
    f.fonts = one;
    Assert.Equal(1, f.numfonts);
    Assert.Null(f.fonts.get("sans", null));
  }

  [Fact]
  public void IntArrayViewSharesTheSameInts() {
    using var a = new intarray(3);
    Assert.Equal(0, a.getitem(2));
    a.setitem(1, 42);
    // The view shares a's ints; after the view is disposed, its write to index 2 is still seen
    // through a.
    var view = intarray.frompointer(a.cast());
    Assert.Equal(42, view.getitem(1));
    view.setitem(2, 7);
    view.Dispose();
    Assert.Equal(7, a.getitem(2));
  }

  [Fact]
  public void LabelCacheStartsEmptyAndFreesItsMembers() {
    using var cache = new labelCacheObj();
    // A new cache has room for labels and markers; labels gives its first member, which is empty
    // but has a label record.
    Assert.True(cache.cachesize > 0 && cache.markercachesize > 0);
    Assert.NotNull(cache.markers);
    var first = cache.labels;
    Assert.Null(first.text);
    Assert.Equal((0, 0, 0.0), (first.numstyles, first.status, first.featuresize));
    Assert.Null(first.styles);
    Assert.NotNull(first.label);
    // freeCache empties both lists.
    cache.freeCache();
    Assert.Equal((0, 0), (cache.numlabels, cache.nummarkers));
    using var m = new labelCacheMemberObj();
    Assert.Null(m.text);
    Assert.Null(m.labelpath);
    Assert.NotNull(m.point);
    Assert.NotNull(m.poly);
  }
}
