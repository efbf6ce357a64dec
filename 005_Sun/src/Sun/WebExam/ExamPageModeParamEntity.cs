/*
 * Holds one question-selection parameter as strings, each starting empty.
 */
namespace Sun.WebExam
{
	using System;

  public class ExamPageModeParamEntity
  {
    public String ID = "";
    public String QuestionType = "";
    public String StraitGrade = "";
    public String Ken = "";
    public String QuestionMark = "";
    public String QuestionCount = "";

    public ExamPageModeParamEntity()
    {}
  }
}
