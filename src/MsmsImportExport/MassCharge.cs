/*
 * Converts between a precursor's m/z, its charge and its neutral molecular mass: going in, one
 * proton mass is added to mass divided by charge, and coming out, it is removed before multiplying
 * back by the charge.
 */
namespace MsmsImportExport {
	/// <summary>
	/// http://en.wikipedia.org/wiki/Mass-to-charge_ratio
	/// </summary>
	internal class MassCharge {
		private const double protonMass = 1.00727646688;

		private readonly double mz;

		private readonly int charge;

		public MassCharge(double mz, int charge) {
			this.mz = mz;
			this.charge = charge;
		}

		public static MassCharge FromMolecularMass(double molecularMass, int charge) {
			double mz = molecularMass / charge + protonMass;
			return new MassCharge(mz, charge);
		}

		public static MassCharge FromMHPlus(double mhPlus, int charge) {
			return FromMolecularMass(mhPlus - protonMass, charge);
		}

		public double MZ {
			get {
				return mz;
			}
		}

		public int Charge {
			get {
				return charge;
			}
		}

		public double MolecularMass {
			get {
				return (mz - protonMass) * charge;
			} 
		}

		/// <summary>
		/// Example: m/z 500.5 at charge 2 gives molecular mass (500.5 − 1.00727646688) × 2 ≈
		/// 998.98545, so this returns m/z ≈ 999.99272 at charge 1.
		/// </summary>
		public MassCharge SinglyProtonatedMZ() {
			return new MassCharge(MolecularMass + protonMass, 1);
		}
	}
}
