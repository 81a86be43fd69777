using System;

namespace garbevia.LanvaRex.Utilities
{
    /// <summary>
    /// EPSG:3785系の座標からタイル座標を求める。
    /// </summary>
    public class GlobalMercator
    {
        private double m_InitalResolution;
        private double m_OriginShift;
        private double PI = 3.141592653589793;
        private int m_TileSize = 256;
        private double m_InvTileSize = 1.0 / 256;

        public GlobalMercator()
        {
            // Earth circumference divided by 256 pixels, about 156543.03 m per pixel at zoom 0.
            this.m_InitalResolution = 2d * PI * 6378137 * this.m_InvTileSize;
            // Half the circumference, about 20037508.34 m, shifts meters so the origin is the
            // map's corner rather than its centre.
            this.m_OriginShift = 2d * PI * 6378137 * 0.5;
        }

        /// <summary>
        /// Converts given lon/lat in WGS84 Datum to XY in Spherical Mercator EPSG:900913.
        /// </summary>
        private double[] LonlatToMeters(double[] lonlat)
        {
            double degToRad = PI / 180;
            double lat = lonlat[1];
            // This is the Mercator form ln(tan(45° + lat/2)). It becomes infinite at ±90°, so
            // latitude must stay strictly inside that range.
            var angle = (lat + 90) * (PI / 360);
            var tan = Math.Tan(angle);
            var log = Math.Log(tan);
            // Dividing by degToRad turns the radian log into degrees, so the y value uses the same
            // /180 scaling as longitude.
            var y = log * (1 / degToRad);
            return new double[2] {
                lonlat[0] * m_OriginShift / 180,
                y * m_OriginShift / 180
            };
        }

        /// <summary>
        /// Resolution (meters/pixel) for given zoom level (measured at Equator).
        /// </summary>
        private double Resolution(int zoom)
        {
            return m_InitalResolution / Math.Pow(2, zoom);
        }

        /// <summary>
        /// Converts XY point from Spherical Mercator EPSG:900913 to pixel coordinates in given zoom level.
        /// </summary>
        private double[] MetersToPixels(double[] mxy, int zoom)
        {
            double res = Resolution(zoom);
            return new double[2] {
                (mxy[0] + m_OriginShift) / res,
                (mxy[1] + m_OriginShift) / res
            };
        }

        /// <summary>
        /// Converts WGS84 lat/lon to pixel coordinate in given zoom level.
        /// </summary>
        private double[] LonlatToPixels(double[] lonlat, int zoom)
        {
            var mercatorCoordinate = LonlatToMeters(lonlat);
            return MetersToPixels(mercatorCoordinate, zoom);
        }


        /// <summary>
        /// Returns coordinates of the tile covering region in pixel coordinates.
        /// </summary>
        private int[] PixelToTile(double[] xy)
        {
            // Ceiling(x/256 - 1) puts a pixel exactly on a tile boundary into the lower tile.
            // Example: x = 512 gives row 1, while x = 512.5 gives row 2.
            return new int[2] {
                (int)Math.Ceiling(xy[0] / m_TileSize - 1),
                (int)Math.Ceiling(xy[1] / m_TileSize - 1)
            };
        }

        /// <summary>
        /// Returns tile for given lon, lat coordinates
        /// </summary>
        private int[] LonlatToTile(double[] lonlat, int zoom)
        {
            var pixcels = LonlatToPixels(lonlat, zoom);
            return PixelToTile(pixcels);
        }

        /// <summary>
        /// Returns lanvarex map tile number of given lon, lat coordinates
        /// </summary>
        public int[] LonlatToMapTileNumber(double lon, double lat, int scaleIndex)
        {
            var target = new [] { lon, lat };
            var tile = LonlatToTile(target, scaleIndex);
            // Tile rows from PixelToTile count upward from the south edge; this flips them to
            // count from the top. Example at zoom 2: 2^2 = 4 rows, so bottom-origin row 0 becomes
            // top-origin row 3.
            tile[1] = ((int)Math.Pow(2, scaleIndex) - tile[1] - 1);
            return tile;
        }
    }
}
