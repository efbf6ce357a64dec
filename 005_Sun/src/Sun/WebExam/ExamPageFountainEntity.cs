using System;

namespace Sun.WebExam
{
    /// <summary>
    ///需要问题组的小组完成
    /// 这里的题库不含有题目 --- 明确链接的意思
    /// 具有唯一性
    /// </summary>
    public class ExamPageFountainEntity
    {
        /// <summary>
        /// Stored mark as read from KS_SJ's ZFS; it is kept apart from ExamPageCouMark, which sums
        /// the question marks.
        /// </summary>
        private string examPageMark = "";
        public string ExamPageMark 
        {
            get { return examPageMark; }
            set { examPageMark = value; }
        }
        public string ExamPageCouMark
        {
            // Sum of the question marks, e.g. marks "2" and "3.5" give "5.5"; a paper with no
            // questions gives "0".
            get { return Questions.mark.ToString(); }
        }
        public string ExamPageID = "";
        //每个第都拥有自己的模板
        public string ModeID = "";
        public string QuestionGroupID = "";
        public ExamPageFountainQuestionEntityCollections Questions;
        public ExamPageFountainEntity()
        {
            // The starting mark "0" keeps the total at zero until the first Add.
            Questions = new ExamPageFountainQuestionEntityCollections("0");

        }
    }
    public class ExamPageFountainQuestionEntity
    {
        private string[] pr;
        public string[] Pr
        {
            get { return pr; }
            set
            {
                // Stores a trimmed copy in a new array, so later changes to the caller's array do
                // not reach it; a null value throws NullReferenceException.
                pr = new string[value.Length];
                for (int i = 0; i < pr.Length; i++)
                    pr[i] = value[i].Trim();
            }
        }
        public string QuestionType = "";
        public string PageQuestionID = "";
        public string GroupQuestionID = "";
        public string QuestionMark = "";
        public string QuestionMS = "";
        public string QuestionKen = "";
        public string QuestionXX1 = "";
        public string QuestionXX2 = "";
        public string QuestionXX3 = "";
        public string QuestionXX4 = "";
        public string QuestionStraitGrade = "";
        public string QuestionImagePath = "";

        public ExamPageFountainQuestionEntity()
        { }
    }

    /// <summary>
    /// FountainQuestion 的摘要说明。
    /// </summary>
    public class ExamPageFountainQuestionEntityCollections
    {
        /// <summary>
        /// Backing array sized to exactly count items; null until the first Add.
        /// </summary>
        private ExamPageFountainQuestionEntity[] me = null;
        //集合的记录数
        private int count = 0;
        /// <summary>
        /// Total of all QuestionMark values, recomputed by GetMark after each change.
        /// </summary>
        public double mark = 0;
        public ExamPageFountainQuestionEntityCollections(string Mark)
        {
            this.mark = System.Convert.ToDouble(Mark);
        }

       
        public int Count
        {
            get { return count; }
        }


        public ExamPageFountainQuestionEntity this[int index]
        {
            get
            {
                return me[index];
            }
            set
            {
                me[index] = value;
            }
        }

        public ExamPageFountainQuestionEntity this[string index]
        {
            get
            {
                // Compares PageQuestionID with both sides trimmed; the loop runs to the end, so
                // with duplicates the last match wins, and no match returns null. Before any Add,
                // me is null and this throws.
                object targetobj = null;
                for (int i = 0; i < me.Length; i++)
                {

                    if (me[i].PageQuestionID.Trim() == index.Trim())
                       targetobj = me[i];
                }
                return targetobj as ExamPageFountainQuestionEntity;
            }
            set
            {
                for (int i = 0; i < me.Length; i++)
                {
                    // Replaces every item whose PageQuestionID matches; when nothing matches,
                    // nothing changes.
                    if (me[i].PageQuestionID.Trim() == index.Trim())
                        me[i] = value;
                }
            }
        }


        private void GetMark()
        {
            mark = 0;
            for (int i = 0; i < me.Length; i++)
            {
                mark += System.Convert.ToDouble(me[i].QuestionMark);
            }

        }

        /// <summary>
        /// Add
        /// </summary>
        /// <param name="mey"></param>
        public void Add(ExamPageFountainQuestionEntity mey)
        {
            if (me != null)
            {
                // Grows the array by one: old items are copied into the new array and the new item
                // goes at index count. GetMark counts it because it walks me, not count.
                object[] myobj = me;
                me = new ExamPageFountainQuestionEntity[count + 1];
                myobj.CopyTo(me, 0);

                me[Count] = new ExamPageFountainQuestionEntity();
                me[Count] = mey;
                GetMark();

                count += 1;
            }
            else
            {
                me = new ExamPageFountainQuestionEntity[Count + 1];
                me[Count] = new ExamPageFountainQuestionEntity();
                me[Count] = mey;
                GetMark();

                count += 1;
            }


        }
        /// <summary>
        /// 移除最后一个题目
        /// </summary>
        public void Remove()
        {
            // Drops the last item; an empty collection is left as it is.
            if (count != 0)
            {
                object[] target = new object[count - 1];
                for (int i = 0; i < me.Length - 1; i++)
                {
                    target[i] = me[i];

                }
                me = new ExamPageFountainQuestionEntity[count - 1];
                target.CopyTo(me, 0);

                count -= 1;
                GetMark();
            }
        }

        /// <summary>
        ///根据题库的题号组的题目编号移除这个题目
        /// </summary>
        /// <param name="PageQuestionID"></param>
        public void RemoveAt(String PageQuestionID)
        {
            // Expects exactly one match: target is one slot shorter, so with no match the final
            // copy falls outside it and throws IndexOutOfRangeException, and with two matches a
            // null slot is left for GetMark to fail on.
            ExamPageFountainQuestionEntity[] target = new ExamPageFountainQuestionEntity[me.Length - 1];
            for (int i = 0, j = 0; i < me.Length; i++, j++)
            {
                if (me[i].PageQuestionID.Trim() == PageQuestionID.Trim())
                {
                    j--;
                    continue;
                }
                target[j] = new ExamPageFountainQuestionEntity();
                target[j] = me[i];
            }
            me = new ExamPageFountainQuestionEntity[target.Length];
            target.CopyTo(me, 0);

            GetMark();
            count -= 1;
        }


    }

}
