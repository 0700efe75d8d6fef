using System;

/// <summary>
/// Builds a class of a layer as a caller would, then saves its legend icon to the file named by
/// the first argument (legend.ppm by default).
/// </summary>
class Program {
  static void Main(string[] args) {
    string path = args.Length > 0 ? args[0] : "legend.ppm";
    using var map = new mapObj();
    using var layer = new layerObj();
    var roads = new classObj(layer);
    roads.name = "roads";
    roads.setExpression("([type] = 'highway')");
    roads.setText("[name]");
    roads.setMetaData("wms_title", "Main roads");
    Console.WriteLine($"class {roads.name}: expression {roads.getExpressionString()}, text {roads.getTextString()}");
    Console.WriteLine($"metadata wms_title = {roads.getMetaData(roads.getFirstMetaDataKey())}");

    using (var style = new styleObj()) {
      roads.insertStyle(style, -1);
      roads.insertStyle(style, -1);
    }
    roads.moveStyleDown(0);
    Console.WriteLine($"{roads.numstyles} styles, the first moved down");

    using var colour = new colorObj(0, 0, 0, 0);
    colour.setHex("#FF8800");
    Console.WriteLine($"colour {colour.toHex()}: red {colour.red}, green {colour.green}, blue {colour.blue}");

    using var icon = roads.createLegendIcon(map, layer, 20, 10);
    icon.save(path, map);
    Console.WriteLine($"legend icon {icon.width}x{icon.height} saved to {path}");
  }
}
