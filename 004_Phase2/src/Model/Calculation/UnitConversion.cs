/*
 * Static helpers that convert lengths, areas and Revit XYZ points between millimetres, metres and
 * feet, using 0.3048 m (304.8 mm) to the foot. Revit's API measures length internally in feet.
 */
using Autodesk.Revit.DB;

namespace Phase2.Model.Calculation {
    public class UnitConversion {

        public UnitConversion() { }

        public static double mmToFeet(double mm) {
            return mm / 304.8;
        }

        public static double mToFeet(double m) {
            return m / 0.3048;
        }

        // Change xyz mm -> feet
        public static XYZ MmToFeet(XYZ InputPoint) {
            return InputPoint.Divide(304.8);
        }

        // Change xyz m -> feet
        public static XYZ MToFeet(XYZ InputPoint) {
            // 3.2808398950131235 is 1 / 0.3048, so this matches mToFeet applied to each
            // coordinate.
            return InputPoint.Multiply(3.2808398950131235);
        }

        public static double Feettomm(double feet) {
            return feet * 304.8;
        }

        /// <summary>
        /// Takes square feet and returns square metres by multiplying by 0.3048 twice; 100 square
        /// feet gives 9.290304 m².
        /// </summary>
        public static double SqFeettom(double feet) {
            return feet * 0.3048 * 0.3048;
        }

        public static double FeettoM(double feet) {
            return feet * 0.3048;
        }

        public static double MTomm(double Input) {
            return Input * 1000;
        }

        public static double mmToM(double Input) {
            return Input / 1000;
        }
    }
}
