/*
 * Prints one WGS-84 point as WKT in WGS-84, GCJ-02 and BD-09 and as degrees-minutes-seconds, then
 * projects it to EPSG:4548 plane coordinates and inverts them back.
 */
using System;
using CTS;

// 天安门附近的一个 WGS-84 点
double lon = 116.404, lat = 39.915;
Console.WriteLine("WGS-84:  " + new Geodetic(lon, lat).ExportToWkt());
Console.WriteLine("GCJ-02:  " + GCS2GCS.Wgs84toGcj02(lon, lat).ExportToWkt());
Console.WriteLine("BD-09:   " + GCS2GCS.Wgs84toBd09(lon, lat).ExportToWkt());
Console.WriteLine("DMS:     " + D2DmsConverter.D2Dms(lon) + " " + D2DmsConverter.D2Dms(lat));

// CGCS2000 3 度带，EPSG:4548（中央子午线 117°）
Geocentric xy = GCS2PCS.projection(new Geodetic(lon, lat), 4548);
Console.WriteLine($"EPSG:4548 easting {xy.X:F3} northing {xy.Y:F3}");
// PCS2GCS.projection takes only the point, so the EPSG code must be set on it first.
xy.EPSG = 4548;
Geodetic back = PCS2GCS.projection(xy);
Console.WriteLine($"back:    {back.L:F9} {back.B:F9}");
