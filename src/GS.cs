/*
 * Projects a renderer's world bounds onto the screen and returns a GUI rectangle that encloses
 * them, with an optional buffer. It also holds a connectivity check that reports true only on
 * WiFi, and a score submission method whose track cases do nothing.
 */
using UnityEngine;
public class GS{
	private const int Size = 8;
	/// <summary>
	/// Both static arrays are reused on every call to getBoundingRect, so their contents change
	/// with each call.
	/// </summary>
	public static Vector3[] points = new Vector3[Size];
	public static Vector3[] pos = new Vector3[Size];
	public static Rect getBoundingRect( Transform obj,Camera cam ) {
		return getBoundingRect( obj, cam, new Rect( 0, 0, 0, 0) );
	}//getBoundingRect()
	
	/// <summary>
	/// The eight corners of the bounds box are projected to screen space. The loop finds the
	/// minimum and maximum x and y among them, and the buffer then moves the left and top edges out
	/// and widens the size. For example, with corners spanning x from 100 to 200 and a buffer of
	/// Rect(2,3,4,6), xMin is 2 and xMax is 6, so the result has x 98 and width 106.
	/// </summary>
	public static Rect getBoundingRect( Transform obj,Camera cam, Rect buffer ) {
		
		// The eight corners are the center plus or minus extents on each axis.
		Vector3 center 	= obj.renderer.bounds.center;
		Vector3 extents = obj.renderer.bounds.extents;
		
        pos[0] = new Vector3( center.x - extents.x, center.y - extents.y, center.z - extents.z);
        pos[1] = new Vector3( center.x - extents.x, center.y - extents.y, center.z + extents.z);
        pos[2] = new Vector3( center.x - extents.x, center.y + extents.y, center.z - extents.z);
        pos[3] = new Vector3( center.x - extents.x, center.y + extents.y, center.z + extents.z);
        pos[4] = new Vector3( center.x + extents.x, center.y - extents.y, center.z - extents.z);
        pos[5] = new Vector3( center.x + extents.x, center.y - extents.y, center.z + extents.z);
        pos[6] = new Vector3( center.x + extents.x, center.y + extents.y, center.z - extents.z);
        pos[7] = new Vector3( center.x + extents.x, center.y + extents.y, center.z + extents.z);
		
		for (int i = 0; i < points.Length; i++) {
			points[i] = cam.WorldToScreenPoint(pos[i]);
			// WorldToScreenPoint puts the origin at the bottom left. Subtracting y from
			// Screen.height flips it to the top-left origin that GUI rectangles use.
			points[i].y = Screen.height - points[i].y;
		}
		float minX,maxX,minY,maxY;
		// Starting both minimum and maximum at the first corner keeps every later comparison
		// within the real set of points.
		minX=maxX=points[0].x; 
		minY=maxY=points[0].y; 
		for (int i = 0; i < points.Length; i++) {
			if (points[i].x < minX) {
				minX = points[i].x;
			} else if (points[i].x > maxX) {
				maxX = points[i].x;
			}
			if (points[i].y < minY) {
				minY = points[i].y;
			} else if (points[i].y > maxY) {
				maxY = points[i].y;
			}
		}
		return new Rect(minX - buffer.xMin, minY - buffer.yMin, maxX-minX + buffer.xMax, maxY-minY + buffer.yMax);
	}//getBoundingRect()
	
	public static bool CheckInternetConnection(){		
		bool netStatus=false;
		if(iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaWiFiNetwork){	
			netStatus=true;
		}
		return netStatus;
	}
	public static void submitScoreGC(int track,long score,long bestTime){
		switch (track){
			case 0:
				break;
			case 1:
				break;
			case 2:
				break;
		}
	}
}
