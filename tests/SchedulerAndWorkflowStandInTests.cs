using System;
using System.Collections.Generic;
using System.Threading;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using MediaLibrarian.Workflows;
using Quartz;
using Quartz.Impl;
using Xunit;

namespace MediaLibrarian.Tests
{
	/// <summary>
	/// What the project's jobs and workflows rest on in the Quartz 1.x and WF3 stand-ins (stubs/):
	/// the scheduler really fires jobs on their interval, and a workflow's activities really run in order.
	/// </summary>
	public class SchedulerAndWorkflowStandInTests
	{
		#region test types

		/// <summary>
		/// Counts its firings; the first one throws, which must not stop the scheduler.
		/// </summary>
		public class CountingJob : IJob
		{
			public static int Firings;
			public static object LastGreeting;

			public void Execute(JobExecutionContext context)
			{
				LastGreeting = context.MergedJobDataMap["greeting"];
				if (Interlocked.Increment(ref Firings) == 1) throw new InvalidOperationException("first firing fails");
			}
		}

		/// <summary>
		/// start; then big1, big2 when Input is above 10, else small1; then end. A negative Input throws at start.
		/// </summary>
		public class BranchingWorkflow : SequentialWorkflowActivity
		{
			public static readonly DependencyProperty InputProperty = DependencyProperty.Register("Input", typeof(int), typeof(BranchingWorkflow));
			public static readonly DependencyProperty OutputProperty = DependencyProperty.Register("Output", typeof(List<string>), typeof(BranchingWorkflow));

			public BranchingWorkflow()
			{
				CanModifyActivities = true;
				CodeCondition isBig = new CodeCondition();
				isBig.Condition += (sender, e) => e.Result = Input > 10;
				IfElseBranchActivity big = new IfElseBranchActivity { Name = "big", Condition = isBig };
				big.Activities.Add(step("big1"));
				big.Activities.Add(step("big2"));
				IfElseBranchActivity small = new IfElseBranchActivity { Name = "small" };
				small.Activities.Add(step("small1"));
				IfElseActivity size = new IfElseActivity { Name = "size" };
				size.Activities.Add(big);
				size.Activities.Add(small);
				CodeActivity start = step("start");
				start.ExecuteCode += (sender, e) => { if (Input < 0) throw new ArgumentOutOfRangeException("Input", "negative"); };
				FaultHandlersActivity faults = new FaultHandlersActivity { Name = "faults" };
				faults.Activities.Add(step("fault"));
				Activities.Add(start);
				Activities.Add(size);
				Activities.Add(step("end"));
				Activities.Add(faults);
				CanModifyActivities = false;
			}

			public int Input
			{
				get { return (int)GetValue(InputProperty); }
				set { SetValue(InputProperty, value); }
			}

			public List<string> Output
			{
				get { return (List<string>)GetValue(OutputProperty); }
				set { SetValue(OutputProperty, value); }
			}

			private CodeActivity step(string name)
			{
				CodeActivity activity = new CodeActivity { Name = name };
				activity.ExecuteCode += (sender, e) => Output.Add(((Activity)sender).Name);
				return activity;
			}
		}

		#endregion

		[Fact]
		public void Scheduler_FiresTheJobOnItsIntervalDespiteAFailure_AndStopsAfterShutdown()
		{
			IScheduler scheduler = new StdSchedulerFactory().GetScheduler();
			JobDetail job = new JobDetail("counting", "tests", typeof(CountingJob));
			job.JobDataMap["greeting"] = "hello";
			DateTime start = DateTime.UtcNow.AddMilliseconds(100);
			DateTime firstFire = scheduler.ScheduleJob(job, new SimpleTrigger("every50ms", "tests", start, null, SimpleTrigger.RepeatIndefinitely, TimeSpan.FromMilliseconds(50)));
			Assert.Equal(start, firstFire);
			Thread.Sleep(250);
			Assert.Equal(0, CountingJob.Firings); // nothing fires before Start

			scheduler.Start();
			DateTime deadline = DateTime.UtcNow.AddSeconds(10);
			while (CountingJob.Firings < 4 && DateTime.UtcNow < deadline) Thread.Sleep(20);
			scheduler.Shutdown(true);
			int firings = CountingJob.Firings;
			Thread.Sleep(300);

			Assert.True(firings >= 4, "fired " + firings + " times");
			Assert.Equal(firings, CountingJob.Firings);
			Assert.Equal("hello", CountingJob.LastGreeting);
			Assert.True(scheduler.IsStarted);
			Assert.True(scheduler.IsShutdown);
		}

		[Theory]
		[InlineData(25, "start,big1,big2,end")]
		[InlineData(3, "start,small1,end")]
		public void Workflow_RunsTheActivitiesOfTheBranchWhoseConditionHolds_InOrder(int input, string expected)
		{
			WorkflowRuntime runtime = WorkflowHelper.Instance.CreateDefaultRuntime();
			try
			{
				List<string> output = WorkflowHelper.Instance.ExecuteWorkflow<BranchingWorkflow, int, List<string>>(runtime, input);
				Assert.Equal(expected, string.Join(",", output));
			}
			finally
			{
				WorkflowHelper.Instance.TerminateDefaultRuntime(runtime);
			}
		}

		[Fact]
		public void Workflow_ThrowingActivity_RaisesWorkflowTerminatedAndStops()
		{
			using (WorkflowRuntime runtime = new WorkflowRuntime())
			{
				runtime.AddService(new ManualWorkflowSchedulerService());
				runtime.StartRuntime();
				List<string> output = new List<string>();
				WorkflowInstance instance = runtime.CreateWorkflow(typeof(BranchingWorkflow), new Dictionary<string, object> { { "Input", -1 }, { "Output", output } });
				WorkflowTerminatedEventArgs terminated = null;
				bool completed = false;
				runtime.WorkflowTerminated += (sender, e) => terminated = e;
				runtime.WorkflowCompleted += (sender, e) => completed = true;
				instance.Start();

				Assert.True(runtime.GetService<ManualWorkflowSchedulerService>().RunWorkflow(instance.InstanceId));

				Assert.NotNull(terminated);
				Assert.Equal(instance.InstanceId, terminated.WorkflowInstance.InstanceId);
				Assert.IsType<ArgumentOutOfRangeException>(terminated.Exception);
				Assert.False(completed);
				Assert.Equal("start", string.Join(",", output));
			}
		}
	}
}
