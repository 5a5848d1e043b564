/*
 * Treats two chapter entries as equal when their PathMp4 strings match, so hashed sets and
 * Distinct see same-path entries as duplicates.
 */
using SportsDriveRecorder.Types;
using System.Collections.Generic;

namespace SportsDriveRecorder.Controls {
	internal class TestEqualityComparer : IEqualityComparer<ChapterData> {
		public bool Equals(ChapterData x, ChapterData y) {
			if (x == null && y == null) {
				return true;
			}

			if (x == null || y == null) {
				return false;
			}

			return x.PathMp4 == y.PathMp4;
		}

		public int GetHashCode(ChapterData p) {
			return p.PathMp4.GetHashCode();
		}
	}
}
