/*
 * Splits page links into a left block, a middle block around the current page and a right block.
 * The blocks are clamped so they never overlap, and a separator flag is set wherever pages are
 * skipped between them. The constructor computes every bound once, and the getters only read them.
 */
using System;

namespace JalvaTor.Framework.util
{
	/// <summary>
	/// Раскладка ссылок на страницы: левый блок (первые страницы), средний (вокруг текущей),
	/// правый (последние) и разделители "..." между ними. Номера страниц в блоках - с нуля.
	/// </summary>
	public class PagerStrategy
	{
		private readonly int pageTotal;
		private readonly int leftEnd;
		private readonly int middleStart;
		private readonly int middleEnd;
		private readonly int rightStart;

		public PagerStrategy(int currentPage, int pageTotal, int leftSize, int middleSize, int rightSize)
		{
			this.pageTotal = Math.Max(pageTotal, 0);
			leftEnd = Math.Min(leftSize, this.pageTotal);
			rightStart = Math.Max(leftEnd, this.pageTotal - rightSize);
			middleStart = Math.Max(leftEnd, currentPage - 1 - middleSize / 2);
			middleEnd = Math.Min(rightStart, middleStart + middleSize);
			// Near the end, this shifts the window left so it keeps its full size. For example,
			// currentPage 19 of 20 with left 2, middle 5 and right 2 first gives 16..18, then
			// 13..17.
			middleStart = Math.Max(leftEnd, Math.Min(middleStart, middleEnd - middleSize));
		}

		public int getPageTotal() { return pageTotal; }

		public int getLeftSize() { return leftEnd; }

		public bool hasLeftSeparator()
		{
			return getMiddleSize() > 0 ? middleStart > leftEnd : rightStart > leftEnd;
		}

		public int getFirstNumberPageInMiddle() { return middleStart; }

		public int getMiddleSize() { return Math.Max(0, middleEnd - middleStart); }

		public bool hasRightSeparator()
		{
			return getMiddleSize() > 0 && rightStart > middleEnd;
		}

		public int getFirstNumberPageInRight() { return rightStart; }

		public int getRightSize() { return pageTotal - rightStart; }
	}
}
