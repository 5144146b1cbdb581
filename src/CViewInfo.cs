/*
 * Holds a 3D view's angles, model and camera positions and camera type. setView copies each value
 * into this view's own arrays, so no array is shared. reset copies back from resetValues, which
 * must be set first.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;


namespace LORDETRA
{
	[Serializable()]
	public abstract class CViewInfo
	{
		public float AngleH;
		public float AngleV;
		public float[] ModelPos = new float[3];
		public float[] CameraPos = new float[3];
		public CameraType cameraType;
		public CViewInfo resetValues;

		abstract public void setResetValues();

		abstract public void walkForward(float D);

		public void setView(CViewInfo info)
		{
			AngleH = info.AngleH;
			AngleV = info.AngleV;
			ModelPos[0] = info.ModelPos[0];
			ModelPos[1] = info.ModelPos[1];
			ModelPos[2] = info.ModelPos[2];
			CameraPos[0] = info.CameraPos[0];
			CameraPos[1] = info.CameraPos[1];
			CameraPos[2] = info.CameraPos[2];
			cameraType = info.cameraType;
		}

		public void reset()
		{
			setView(resetValues);
		}
	}

}
