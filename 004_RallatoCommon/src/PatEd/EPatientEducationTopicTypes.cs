namespace Rallato.Common.PatEd
{
	public enum EPatientEducationTopicTypes : byte
	{
		StandardTopic = 0,
		CaseTopic = 1
	}
}
