// Stand-in for the web map control (the real one hosts a map page in a browser and draws map tiles).
// This one keeps the markers, the route and the car position it is given and draws them as simple
// shapes on its own surface, projected around the kept centre at the kept zoom.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DataLibrary.Pictures.Types;

namespace WebMapControl
{
    /// <summary>
    /// Map of the route, the markers and the car.
    /// </summary>
    public class WebMapControl : UserControl
    {
        private const int MARKER_RADIUS = 6;
        private const int CAR_RADIUS = 7;

        /// <summary>
        /// Handler of a click on a marker.
        /// </summary>
        public delegate void MarkerClickHandler(object sender, MapEventArgs e);

        /// <summary>
        /// Raised when a drawn marker is clicked.
        /// </summary>
        public event MarkerClickHandler MarkerClick;

        private class Marker
        {
            public string Label;
            public double Lat;
            public double Lng;
            public string Time;
            public MarkerType Type;
            public int TripIndex;
            public int ChapterIndex;
            public int EventIndex;
        }

        // Markers given by AddMarker and not drawn yet, and the markers drawn by DrawMarker.
        private readonly List<Marker> addedMarkers = new List<Marker>();
        private readonly List<Marker> markers = new List<Marker>();
        // Route points given by AddPolyPoint and not drawn yet, and the route drawn by DrawPolyline.
        private readonly List<PointF> addedPolyPoints = new List<PointF>();
        private readonly List<PointF> polyline = new List<PointF>();
        private string activeMarker;
        private bool hasCar;
        private double carLat;
        private double carLng;
        private IconId carIcon;
        private bool carGps;
        private decimal? centerLat;
        private decimal? centerLng;
        private int? zoom;
        private bool dispBalloon;
        private int language;

        public WebMapControl()
        {
            this.CurrentMapState = MapState.NotLoad;
            this.BackColor = Color.FromArgb(232, 236, 226);
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }

        /// <summary>
        /// State of the map page.
        /// </summary>
        public MapState CurrentMapState { get; private set; }

        /// <summary>
        /// Loads the map again; the stand-in has no page to load, so it is ready at once.
        /// </summary>
        public void Reload()
        {
            this.CurrentMapState = MapState.Complete;
            Invalidate();
        }

        public void SetLanguage(int language)
        {
            this.language = language;
        }

        /// <summary>
        /// Whether the markers show their time next to them.
        /// </summary>
        public void SetDispBalloon(bool dispBalloon)
        {
            this.dispBalloon = dispBalloon;
            Invalidate();
        }

        public bool? GetDispBalloon()
        {
            return this.dispBalloon;
        }

        public void SetCenter(decimal lat, decimal lng)
        {
            this.centerLat = lat;
            this.centerLng = lng;
            Invalidate();
        }

        public decimal? GetCenterLat()
        {
            return this.centerLat;
        }

        public decimal? GetCenterLng()
        {
            return this.centerLng;
        }

        /// <summary>
        /// Sets the zoom level from its stored text; text that is not a number is ignored.
        /// </summary>
        public void SetZoom(string zoom)
        {
            int value;
            if (int.TryParse(zoom, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                this.zoom = value;
                Invalidate();
            }
        }

        public int? GetZoom()
        {
            return this.zoom;
        }

        public void ClearZoomAndCenter()
        {
            this.centerLat = null;
            this.centerLng = null;
            this.zoom = null;
            Invalidate();
        }

        /// <summary>
        /// Adds a chapter marker; it shows after DrawMarker.
        /// </summary>
        public void AddMarker(string label, double lat, double lng, string time, MarkerType type, int tripIndex, int chapterIndex)
        {
            this.addedMarkers.Add(new Marker { Label = label, Lat = lat, Lng = lng, Time = time, Type = type, TripIndex = tripIndex, ChapterIndex = chapterIndex, EventIndex = -1 });
        }

        /// <summary>
        /// Adds an event or parking marker; it shows after DrawMarker.
        /// </summary>
        public void AddMarker(string label, double lat, double lng, string time, MarkerType type, int index)
        {
            this.addedMarkers.Add(new Marker { Label = label, Lat = lat, Lng = lng, Time = time, Type = type, TripIndex = -1, ChapterIndex = -1, EventIndex = index });
        }

        public void DrawMarker()
        {
            this.markers.AddRange(this.addedMarkers);
            this.addedMarkers.Clear();
            Invalidate();
        }

        public void RemoveMarker(MarkerType type)
        {
            this.markers.RemoveAll(m => m.Type == type);
            this.addedMarkers.RemoveAll(m => m.Type == type);
            Invalidate();
        }

        public void RemoveMarkerAll()
        {
            this.markers.Clear();
            this.addedMarkers.Clear();
            this.activeMarker = null;
            Invalidate();
        }

        /// <summary>
        /// Highlights the marker with this label.
        /// </summary>
        public void ChangeActiveMarker(string label)
        {
            this.activeMarker = label;
            Invalidate();
        }

        public void AddPolyPoint(double lat, double lng)
        {
            this.addedPolyPoints.Add(new PointF((float)lng, (float)lat));
        }

        /// <summary>
        /// Draws the route from the points added since the last call.
        /// </summary>
        public void DrawPolyline()
        {
            this.polyline.Clear();
            this.polyline.AddRange(this.addedPolyPoints);
            this.addedPolyPoints.Clear();
            Invalidate();
        }

        public void RemovePolyLine()
        {
            this.polyline.Clear();
            this.addedPolyPoints.Clear();
            Invalidate();
        }

        public void DrawMyCar(double lat, double lng, IconId icon, bool gps)
        {
            this.hasCar = true;
            this.carLat = lat;
            this.carLng = lng;
            this.carIcon = icon;
            this.carGps = gps;
            Invalidate();
        }

        public void RemoveMyCar()
        {
            this.hasCar = false;
            Invalidate();
        }

        /// <summary>
        /// Centre of the view: the kept centre, else the car, else the first marker, else the route start.
        /// </summary>
        private bool GetViewCenter(out double lat, out double lng)
        {
            lat = lng = 0;
            if (this.centerLat.HasValue && this.centerLng.HasValue)
            {
                lat = (double)this.centerLat.Value;
                lng = (double)this.centerLng.Value;
            }
            else if (this.hasCar)
            {
                lat = this.carLat;
                lng = this.carLng;
            }
            else if (this.markers.Count > 0)
            {
                lat = this.markers[0].Lat;
                lng = this.markers[0].Lng;
            }
            else if (this.polyline.Count > 0)
            {
                lat = this.polyline[0].Y;
                lng = this.polyline[0].X;
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Projects a position into the control (Web Mercator, 256 pixels for the world at zoom 0).
        /// </summary>
        private PointF Project(double lat, double lng, double centerLat, double centerLng)
        {
            int z = this.zoom ?? int.Parse(MapConst.DEFAULT_ZOOM, CultureInfo.InvariantCulture);
            double scale = 256 * Math.Pow(2, z);
            double x = (lng - centerLng) / 360 * scale;
            double y = (MercatorY(centerLat) - MercatorY(lat)) / (2 * Math.PI) * scale;
            return new PointF((float)(this.ClientSize.Width / 2 + x), (float)(this.ClientSize.Height / 2 + y));
        }

        private static double MercatorY(double lat)
        {
            double rad = Math.Max(-85, Math.Min(85, lat)) * Math.PI / 180;
            return Math.Log(Math.Tan(Math.PI / 4 + rad / 2));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            double cLat, cLng;
            if (!GetViewCenter(out cLat, out cLng))
            {
                return;
            }
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            if (this.polyline.Count > 1)
            {
                PointF[] points = new PointF[this.polyline.Count];
                for (int i = 0; i < points.Length; i++)
                {
                    points[i] = Project(this.polyline[i].Y, this.polyline[i].X, cLat, cLng);
                }
                using (Pen pen = new Pen(Color.RoyalBlue, 3))
                {
                    g.DrawLines(pen, points);
                }
            }

            foreach (Marker marker in this.markers)
            {
                PointF p = Project(marker.Lat, marker.Lng, cLat, cLng);
                Color color = marker.Type == MarkerType.CHAPTER_TIME ? Color.SeaGreen : marker.Type == MarkerType.EVENT_TIME ? Color.Crimson : Color.DarkOrange;
                bool active = marker.Label == this.activeMarker;
                int r = active ? MARKER_RADIUS + 3 : MARKER_RADIUS;
                using (Brush brush = new SolidBrush(color))
                {
                    g.FillEllipse(brush, p.X - r, p.Y - r, 2 * r, 2 * r);
                }
                g.DrawEllipse(active ? Pens.Yellow : Pens.White, p.X - r, p.Y - r, 2 * r, 2 * r);
                if (this.dispBalloon && !string.IsNullOrEmpty(marker.Time))
                {
                    g.DrawString(marker.Time, this.Font, Brushes.Black, p.X + r + 2, p.Y - r);
                }
            }

            if (this.hasCar)
            {
                PointF p = Project(this.carLat, this.carLng, cLat, cLng);
                using (Brush brush = new SolidBrush(this.carGps ? Color.Blue : Color.Gray))
                {
                    g.FillEllipse(brush, p.X - CAR_RADIUS, p.Y - CAR_RADIUS, 2 * CAR_RADIUS, 2 * CAR_RADIUS);
                }
                g.DrawEllipse(Pens.White, p.X - CAR_RADIUS, p.Y - CAR_RADIUS, 2 * CAR_RADIUS, 2 * CAR_RADIUS);
                if (this.carIcon != IconId.ICON_NONE)
                {
                    // Heading: ICON_N is up, each following icon turns 45 degrees clockwise.
                    double angle = ((int)this.carIcon - (int)IconId.ICON_N) * Math.PI / 4;
                    PointF tip = new PointF((float)(p.X + Math.Sin(angle) * CAR_RADIUS * 2), (float)(p.Y - Math.Cos(angle) * CAR_RADIUS * 2));
                    using (Pen pen = new Pen(Color.Blue, 3))
                    {
                        g.DrawLine(pen, p, tip);
                    }
                }
            }
        }

        /// <summary>
        /// Raises MarkerClick for the topmost drawn marker under the click.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            double cLat, cLng;
            if (e.Button != MouseButtons.Left || !GetViewCenter(out cLat, out cLng))
            {
                return;
            }
            for (int i = this.markers.Count - 1; i >= 0; i--)
            {
                Marker marker = this.markers[i];
                PointF p = Project(marker.Lat, marker.Lng, cLat, cLng);
                double dx = e.X - p.X;
                double dy = e.Y - p.Y;
                if (dx * dx + dy * dy <= (MARKER_RADIUS + 2) * (MARKER_RADIUS + 2))
                {
                    if (MarkerClick != null)
                    {
                        MarkerClick(this, new MapEventArgs(marker.Type, marker.TripIndex, marker.ChapterIndex, marker.EventIndex));
                    }
                    return;
                }
            }
        }
    }
}
