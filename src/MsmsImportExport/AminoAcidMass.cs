using System;
using System.Globalization;
using System.Linq;

namespace MsmsImportExport {

	/// <summary>
	/// http://mass-spec.lsu.edu/msinfo/msinfo/index.html?http://mass-spec.lsu.edu/ms/cidfrag.html
	/// </summary>
	internal static class AminoAcidMass {
		/// <summary>
		/// Indexed by residue letter minus 'A'; -1 marks letters with no residue (J, O, X), which
		/// ResidueMass rejects.
		/// </summary>
		private static readonly double[] monoisotopicMass = 
			//	#  3-LETTER AA-CODE    MONOISOTOPIC   AVERAGE BLOCK  	  ATOMIC
			//														FORMULA				
			//	1  ALA     A            71.037114    71.0788   C3 H5 N O 		
			//	2  ASX     B           114.53493499999999   114.5962   <N/A>		
			//	3  CYS     C           103.00919    103.1429   C3 H5 N O S		
			//	4  ASP     D           115.02694    115.0874   C4 H5 N O2		
			//	5  GLU     E           129.04259    129.1140   C5 H7 N O2 		
			//	6  PHE     F           147.06841    147.1739   C9 H9 N O		
			//	7  GLY     G            57.02146     57.0513   C2 H3 N O		
			//	8  HIS     H           137.05891    137.1393   C6 H7 N3 O		
			//	9  ILE     I           113.08406    113.1576   C6 H11 N O		
			//	10  LYS     K           128.09496    128.1723   C6 H12 N2 O 	
			//	11 LEU     L           113.08406    113.1576   C6 H11 N O		
			//	12 MET     M           131.04049    131.1961   C5 H9 N O S		
			//	13 ASN     N           114.04293    114.1026   C4 H6 N2 O2		
			//	14 PRO     P            97.05276     97.1152   C5 H7 N O 		
			//	15 GLN     Q           128.05858    128.1292   C5 H8 N2 O2		
			//	16 ARG     R           156.10111    156.1857   C6 H12 N4 O		
			//	17 SER     S            87.03203     87.0773   C3 H5 N O2		
			//	18 THR     T           101.04768    101.1039   C4 H7 N O2		
			//	19 SEC     U           150.95363    150.9445   <N/A> 		        
			//	20 VAL     V            99.06841     99.1311   C5 H9 N O 		
			//	21 TRP     W           186.07931    186.2099   C11 H10 N2 O        
			//	22 TYR     Y           163.06333    163.1733   C9 H9 N O2		
			//	23 ASX     Z           128.550585      128.6205 <N/A>      
			new[] {
				71.037114      , 114.53493499999999 , 103.00919      , 115.02694      , 129.04259      , 147.06841      , 57.021464 ,
				137.05891      , 113.08406          , 113.08406          , 128.09496     , 113.08406     , 131.040485     , 114.04293      , -1d     , 97.052764 ,
				128.05858      , 156.10111          , 87.032028      , 101.04768     , -1d    , 99.068414     , 186.07931      , -1d , 163.06332     , 128.550585 };

		/// <summary>
		/// Adds one water to the residue sum; whitespace and control characters are skipped.
		/// </summary>
		public static double MonoisotopicProteinMass(string sequence) {
			// water
			double mass = 18.010565;
			// Characters at or below a space are ignored, so padded sequences still parse; any
			// other non-letter throws.
			foreach (var residue in sequence.Where(c=>c > ' ')) {
				mass += ResidueMass(residue);
			}
			return mass;
		}

		public static int MonoisotopicNominalProteinMass(string sequence) {
			// Rounds to the nearest integer with banker's rounding, the Math.Round default.
			return (int) Math.Round(MonoisotopicProteinMass(sequence));
		}

		public static double ResidueMass(char residue) {
			if (residue < 'A' || residue > 'Z') {
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "{0} is not a valid residue symbol", residue));
			}
			double mass =  monoisotopicMass[residue - 'A'];
			if (mass < 0) {
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "{0} is not a valid residue symbol", residue));
			}
			return mass;
		}
	}

}
