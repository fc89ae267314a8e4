using ElmeBex.Geometry;
using ElmeBex.Maths;
using System;
using System.Windows.Media.Media3D;

namespace ElmeBex.Renderer
{
    /// <summary>
    /// Wraps a WPF PerspectiveCamera and adds look-around, orbit and pan moves driven by pointer
    /// deltas. Each setter of Position, Target, Up, Angle, Width and Height writes through and
    /// reruns Compute, which rebuilds Dz and the per-pixel vectors Dx and Dy that Pan uses. Target
    /// is the look direction, not a point. Compute and both turn moves divide by Height, and
    /// Compute also divides by Width, so both must be set to non-zero values before these results
    /// are finite.
    /// </summary>
    public class FHPerspectiveCamera
    {
        public enum eCameraMode
        {
            kNothing,
            kPosition,
            kTarget,
            kPan
        }

        public System.Windows.Media.Media3D.PerspectiveCamera mCamera;

        public FH3DPoint Position
        {
            get { return mCamera.Position; }
            set
            {
                mCamera.Position = value;
                Compute();
            }
        }

        public FH3DVector Target
        {
            get
            {
                return mCamera.LookDirection;
            }
            set
            {
                mCamera.LookDirection = value;
                Compute();
            }
        }

        public FH3DVector Up
        {
            get { return mCamera.UpDirection; }
            set 
            { 
                mCamera.UpDirection = value;
                Compute();
            }
        }

        public double Angle
        {
            get
            {
                return mCamera.FieldOfView;
            }
            set
            {
                mCamera.FieldOfView = value;
                Compute();
            }
        }

        private double mHeight;

        public double Height
        {
            get { return mHeight; }
            set 
            {
                mHeight = value;
                Compute();
            }
        }
        private double mWidth; 
        
        public double Width
        {
            get { return mWidth; }
            set
            {
                mWidth = value;
                Compute();
            }
        }

        public FH3DVector Dx
        {
            get;
            internal set;
        }

        public FH3DVector Dy
        {
            get;
            internal set;
        }
        public FH3DVector Dz
        {
            get;
            internal set;
        }

        public FHPerspectiveCamera()
        {
            mCamera = new System.Windows.Media.Media3D.PerspectiveCamera();
            Position = new Point3D(1,0,0);
            Target = new Vector3D(-1, 0 ,0);
            Angle = 60;
        }

        public void TurnAroundPosition(double inDx, double inDy)
        {
            FHPolar lPolarTarget = new FHPolar(Target);

            // Radians of turn per pixel: the field of view divided by Height. With Angle 60 and
            // Height 600 this is about 0.001745, so a 100-pixel drag turns about 0.1745 rad.
            double lAngleFactor = (Angle * Math.PI) / (180 * Height);

            lPolarTarget.mPhi += inDx * lAngleFactor;
            lPolarTarget.mTheta += inDy * lAngleFactor;

            // mTheta is clamped to ±1.57, just under π/2.
            if (FHDouble.IsHigher(lPolarTarget.mTheta, 1.57))
            {
                lPolarTarget.mTheta = 1.57;
            }
            else if(FHDouble.IsLower(lPolarTarget.mTheta, -1.57))
            {
                lPolarTarget.mTheta = -1.57;
            }

            FH3DVector lNewDirection = lPolarTarget.To3DVector();
            lNewDirection.Normalize();

            Target = lNewDirection;
        }

        public void TurnAroundTarget(double inDx, double inDy, FH3DPoint inRefPoint)
        {
            // Offset from the pivot point to the camera, turned in polar form below.
            FH3DVector lTargetDir = Position - inRefPoint;
            // With a unit Target, this is the point ahead of the camera at the same distance as
            // inRefPoint. The camera is re-aimed at this point after the move.
            FH3DPoint lTargetPoint = Position + Target * lTargetDir.Lenght;
            FHPolar lPolarPosition = new FHPolar(lTargetDir);

            double lAngleFactor = (Angle * Math.PI) / (180 * Height);

            lPolarPosition.mPhi += inDx * lAngleFactor;
            lPolarPosition.mTheta += inDy * lAngleFactor;

            if (FHDouble.IsHigher(lPolarPosition.mTheta, 1.57))
            {
                lPolarPosition.mTheta = 1.57;
            }
            else if (FHDouble.IsLower(lPolarPosition.mTheta, -1.57))
            {
                lPolarPosition.mTheta = -1.57;
            }

            // The camera is placed at the pivot plus the turned offset.
            Position = inRefPoint + lPolarPosition.To3DVector();

            lTargetDir = lTargetPoint - Position;
            lTargetDir.Normalize();

            Target = lTargetDir;
        }

        public void Pan(double inDx, double inDy, FH3DPoint inRefPoint)
        {
            // Scaling the step by the distance to inRefPoint keeps that point under the cursor.
            // The sign is flipped so the scene follows the drag. Only the position moves: Target
            // is a direction, and keeping it makes the camera translate.
            double lDistance = (inRefPoint - Position).Lenght;

            // Dx and Dy are view-plane steps per pixel at unit distance, so multiplying by
            // lDistance turns a pixel delta into a world step at the depth of inRefPoint.
            FH3DVector lDirX = Dx * lDistance * inDx * -1;
            FH3DVector lDirY = Dy * lDistance * inDy * -1;

            Position = Position + lDirX + lDirY;
        }

        public void CenterOn(FH3DBoundingBox inBB)
        {
            FH3DPoint lSceneCenter = inBB.Min + (inBB.Size * 0.5);

            FH3DPoint lNewPosition = new FH3DPoint(lSceneCenter);
            // For a box of size (10,20,5), the camera moves 30 along -X and 15 along -Y from the
            // centre, at the centre's height, and looks back at the centre.
            lNewPosition.mX -= inBB.Size.mY * 1.5;
            lNewPosition.mY -= inBB.Size.mX * 1.5;

            FH3DVector lNewTarget = lSceneCenter - lNewPosition;
            lNewTarget.Normalize();

            Position = lNewPosition;
            Target = lNewTarget;
            Up = new FH3DVector(0, 0, 1);
            Angle = 40;

            double sceneSize = inBB.Size.Lenght;

            // The clip planes follow the box diagonal. A diagonal of 30 gives a near plane of 0.03
            // and a far plane of 3000.
            mCamera.NearPlaneDistance = sceneSize * 0.001;
            mCamera.FarPlaneDistance = sceneSize * 100;
        }

        private void Compute()
        {
            Dz = Target;
            Dz.Normalize();

            // Dx and Dy are built with the ^ operator from Dz, Up and Dx, then normalized before
            // scaling.
            Dx = Dz ^ Up;
            Dx.Normalize();

            Dy = Dz ^ Dx;
            Dy.Normalize();

            double lTan = Math.Tan(((Angle * 0.5) * Math.PI) / 180);
            // Half the horizontal extent at unit distance, from the vertical half-angle and the
            // Width/Height aspect.
            double lTanAir = (lTan * Width) / Height;

            // Both scale factors reduce to 2·tan(Angle/2)/Height, so Dx and Dy have equal length.
            // With Angle 60 and Height 600, that length is about 0.001925.
            Dx *= ((2.0 * lTanAir) / Width);
            Dy *= ((2.0 * lTan) / Height);
        }
    }
}
