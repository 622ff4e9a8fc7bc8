using System;
using System.Collections.Generic;
using System.Linq;
using Aura.Models.Enums;
using Aura.Models.Entities.PrintData;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Models.Entities.Total;

namespace Aura.Engine.PostProcessor.Time
{
	/// <summary>
	/// Calculate time to print based on the list of commands after conversion
	/// </summary>
	public class TimePlanner
	{
		#region Private names
		public static class PrivateNames
		{
			public static string _blocksBufferSize => "ڲۭܻܶݱވߴ";

			public static string _retractAcceleration => "ݴޙ߶߱";

			public static string _arrayAcceleration => "ۮܪܽݷޒ߱";

			public static string _arrayJerk => "ۮܪۦށ߼";
		}
		#endregion

		//Indices of the axes in the projection arrays
		struct AxisIndex
		{
			public const int X = 0;
			public const int Y = 1;
			public const int Z = 2;
			public const int ExtruderA = 3;
			public const int ExtruderB = 4;
		}

		//Queue of blocks
		List<PPBlock> _currentBlocks;
		//Sizes of planning blocks in queue
		protected virtual int _blocksBufferSize { get; }
		//Block buffer size to eliminate latency.
		public int BlockBufferSize => _blocksBufferSize;
		//Maximum acceleration of each axis
		protected virtual double[] _arrayAcceleration { get; }
		//Maximum speed changes of individual axes at the junction
		protected virtual double[] _arrayJerk { get; }
		//Acceleration retract
		protected virtual double _retractAcceleration { get; }
		//Entry and exit speed of a block, mm/s
		const double _minSpeedXy = 0.05;
		//Number of tunable axes
		const int _axisCountForAdjustment = 5;
		//Kinematics of the printer
		readonly KinematicsType _kinematicsType;

		//Nominal speed of the previous block
		double _movePrevNominalSpeed;
		//Processed speed in the previous block
		double _moveRealSpeedPrev;
		//Speed settings to calculate the nominal speed
		double _moveSpeedSet;
		//Buffer with blocks
		BufferQueue<PlannerBlock> _plannerBlockQueue;
		//Buffer with blocks to the heating time, one entry per block in list order
		List<double> _prevBlockTimes;
		//Entries of _prevBlockTimes whose blocks are still in the planner buffer
		Queue<int> _prevBlockTimeIndexes;
		//Instant speeds in each channel on the previous block
		double[] _moveRealSpeedPrevAxisProj;
		//Mm of movement by each channel on the current block
		double[] _moveMillimetersProj;
		//Current entity type
		EntityType _currentEntityType;
		//Total time of movements, taking into account extrusion
		TimeConsumption _times;

        #region Constructors
        protected TimePlanner()
        {
        }

        /// <summary>
        /// Planner with settings of the printer
        /// </summary>
        public TimePlanner(PrinterTotal printer)
        {
            _retractAcceleration = printer.DefaultAccelerationRetract;

            // Both extruders share the printer's single E acceleration and jerk.
            _arrayAcceleration = new double[5]
            {
                printer.DefaultAccelerationX,
                printer.DefaultAccelerationY,
                printer.DefaultAccelerationZ,
                printer.DefaultAccelerationE,
                printer.DefaultAccelerationE
            };
            _arrayJerk = new double[5]
            {
                printer.DefaultJerkX,
                printer.DefaultJerkY,
                printer.DefaultJerkZ,
                printer.DefaultJerkE,
                printer.DefaultJerkE
            };

            _kinematicsType = printer.KinematicsType;

            _blocksBufferSize = printer.BlocksBufferSize;
        }

        /// <summary>
        /// Planner with specified settings
        /// </summary>
        /// <param name="retractAccel">Acceleration retract mm/s²</param>
        /// <param name="extruderMotion">Kinematics of the printer</param>
        /// <param name="axisAccel">Accelerations in each channel, mm/s²</param>
        /// <param name="axisJerk">Jerk in each channel, mm/s</param>
		/// <param name="blocksBufSize">Buffer size blocks, affects the balance - Quality and Latency of printing</param>
        public TimePlanner(double retractAccel, KinematicsType extruderMotion, double[] axisAccel, double[] axisJerk, int blocksBufSize)
        {
            _retractAcceleration = retractAccel;

            // The arrays are stored as given. Acceleration and Jerk commands overwrite their X and
            // Y entries, so the caller's arrays change too.
            _arrayAcceleration = axisAccel;
            _arrayJerk = axisJerk;

            _kinematicsType = extruderMotion;
            _blocksBufferSize = blocksBufSize;
        }
        #endregion

        #region GetPreheatIndexAndSplitRatio (Experimental)
		
		/// <summary>
		/// Calculates the index in the list of blocks from which to start heating the bed and the remaining time
		/// Counts the time from the end of the list of blocks into the list until the moment when the time is equal to the heating time
		/// </summary>
		public (int preheatIndex, double splitRatio) GetPreheatIndexAndSplitRatio(List<PPBlock> blocks, double heatupTime)
		{
			int roundBlockIndex = FindRoundBlockIndex(blocks, heatupTime);
			List<PPBlock> sublist = blocks.GetRange(roundBlockIndex, blocks.Count - roundBlockIndex);

			double splitRatio = 1;

			double roundedTime = 0;

			double totalTime = 0;
			Queue<double> queueTimes;
			(totalTime, queueTimes) = GetTimesQueue(sublist);

			int index = blocks.Count - sublist.Count;

			// When the whole region is shorter than the heating time, heating starts at the
			// region's first block with a full ratio.
			if (totalTime < heatupTime)
				return (index, splitRatio);

			while (queueTimes.Count > 0)
			{
				roundedTime = queueTimes.Dequeue();
				totalTime -= roundedTime;
				// The loop stops at the last block even if the remaining time still exceeds the
				// heating time.
				if (totalTime < heatupTime || index == blocks.Count - 1)
					break;
				index++;
			}

			// This is the fraction of the last removed time that is still needed. For example,
			// heating 30 s, 28 s remaining and a removed 4 s give 0.5.
			splitRatio = (heatupTime - totalTime) / roundedTime;

			return (index, splitRatio);
		}

		int FindRoundBlockIndex(List<PPBlock> blocks, double heatupTime)
		{
			int index = blocks.Count - 1;
			double totalTime = 0;

			for (int i = index; i >= 0; i--)
			{
				index = i;

				// An extruder change stops the backward search, so the region never crosses it.
				if (blocks[index] is ChangeExtruder)
					return index;

				totalTime += blocks[index].GetSeconds();

				if (totalTime > heatupTime)
					break;
			}

			// The start index is moved back by up to one buffer of extra blocks, so the planner
			// already holds realistic speeds when the counted region begins. It stops at a block
			// that flushes the buffer.
			int bufCount = 0;

			while (bufCount < _blocksBufferSize && index - 1 >= 0)
			{
				if (blocks[index - 1] is ChangeExtruder || blocks[index - 1] is Parking || blocks[index - 1] is SynchronizeMotions)
					break;

				index--;
				bufCount++;
			}

			return index;
		}
		#endregion

		#region Main outside function
		void _prepareCalculateBlockTimes(List<PPBlock> blocks)
		{
			_times = new TimeConsumption();

			_currentBlocks = blocks;
			_moveSpeedSet = 0;

			_plannerBlockQueue = new BufferQueue<PlannerBlock>(_blocksBufferSize);
			_moveRealSpeedPrevAxisProj = new double[_axisCountForAdjustment];
			_moveMillimetersProj = new double[_axisCountForAdjustment];
			_prevBlockTimes = new List<double>();
			_prevBlockTimeIndexes = new Queue<int>();

			_currentEntityType = default;
		}

		/// <summary>
		/// Calculate time consumption for a conversion
		/// </summary>
		/// <returns></returns>
		public TimeConsumption Calculate(List<PPBlock> blocks)
		{
			CurrentLayer currentLayer = null;

			_prepareCalculateBlockTimes(blocks);
			foreach (PPBlock block in _currentBlocks)
			{
				// Command for an extruder
				if (block is CurrentEntityType extruderSettings)
				{
					_currentEntityType = extruderSettings.EntityType;
					continue;
				}

				if (block is IPlannerBlock plannerBlock)
				{
					_prepareBlockPlannerSettings(plannerBlock);
					_addBlockToPlanner(isFastBufferCalculation: false);
					continue;
				}

				if (block is SynchronizeMotions || block is Parking || block is ChangeExtruder)
					_calculateBufferTimeConsumptionAndTimes();
				else if (block is Acceleration acceleration)
					_maxXyAcceleration(acceleration.Value);
				else if (block is Jerk jerk)
					_maxXyJerk(jerk.Value);

				// Blocks that are not motion blocks report their own duration. This runs after any
				// flush, so buffered motion is counted first.
				double prevBlockTime = block.GetSeconds();
				_times.AddTimeConsumption(prevBlockTime, _currentEntityType);

				// Information about the current layer
				currentLayer = block as CurrentLayer;
				if (currentLayer != null)
				{
					currentLayer.AccumulatedTimeBeforeLayerStart = _times.TotalAmountTime;
					// The accumulated time includes only blocks that have already left the buffer.
					// Blocks still queued at this point are not counted. The time left is written as
					// the {0} placeholder that PostProcessor.GetCode fills from the total time.
					currentLayer.TotalTimeLeft = "{0}";
				}
			}

			// Blocks still in the buffer at the end of the list are flushed so their time is
			// counted.
			_calculateBufferTimeConsumptionAndTimes();

			return _times;
		}

		(double totalTime, Queue<double> queueTimes) GetTimesQueue(List<PPBlock> blocks)
		{
			_prepareCalculateBlockTimes(blocks);
			foreach (PPBlock block in _currentBlocks)
			{
				if (block is IPlannerBlock plannerBlock)
				{
					_prepareBlockPlannerSettings(plannerBlock);
					_prevBlockTimes.Add(0);
					_addBlockToPlanner(isFastBufferCalculation: true);
					continue;
				}

				if (block is SynchronizeMotions || block is Parking || block is ChangeExtruder)
					_calculateBufferTimeConsumptionAndTimes(isFastBufferCalculation: true);
				else if (block is Acceleration acceleration)
					_maxXyAcceleration(acceleration.Value);
				else if (block is Jerk jerk)
					_maxXyJerk(jerk.Value);

				double prevBlockTime = block.GetSeconds();

				_times.AddTimeConsumption(prevBlockTime, _currentEntityType);
				// Each block has one entry at its own position. A buffered motion block's entry is
				// filled in when it leaves the buffer, and a move too short to plan keeps zero.
				_prevBlockTimes.Add(prevBlockTime);
			}

			_calculateBufferTimeConsumptionAndTimes(isFastBufferCalculation: true);

			return (_times.TotalAmountTime, new Queue<double>(_prevBlockTimes));
		}

		/// <summary>
		/// Release all blocks from the buffer and count their time
		/// </summary>
		void _calculateBufferTimeConsumptionAndTimes(bool isFastBufferCalculation = false)
		{
			while (!_plannerBlockQueue.IsEmpty)
			{
				double blockTime = _plannerBlockQueue.Dequeue().BlockTime;
				_times.AddTimeConsumption(blockTime, _currentEntityType);

				if (isFastBufferCalculation)
					_prevBlockTimes[_prevBlockTimeIndexes.Dequeue()] = blockTime;
			}

			// The movement is stopped
			_movePrevNominalSpeed = 0;
			_moveRealSpeedPrev = 0;
			// A new array is used rather than clearing it, so the next block's junction check sees
			// all axes at rest.
			_moveRealSpeedPrevAxisProj = new double[_axisCountForAdjustment];
		}

		#endregion

		#region Calculate the time in the block
		/// <summary>
		///  Prepare the movement of a block for the buffer
		/// </summary>
		void _prepareBlockPlannerSettings(IPlannerBlock block)
		{
			// Distance traveled on axis x, y, z (mm)
			(double xDelta, double yDelta, double zDelta) = block.GetMoveDelta();

			// Extrusion in each extruder
			(double extrusionDeltaA, double extrusionDeltaB) = block.GetExtrusionDelta();

			_moveMillimetersProj[0] = xDelta;
			_moveMillimetersProj[1] = yDelta;
			_moveMillimetersProj[2] = zDelta;

			_moveMillimetersProj[3] = extrusionDeltaA;
			_moveMillimetersProj[4] = extrusionDeltaB;

			_moveSpeedSet = block.GetSpeed();
		}

		/// <summary>
		/// Move the prepared block into the buffer and recalculate the speeds of the buffer
		/// </summary>
		void _addBlockToPlanner(bool isFastBufferCalculation = false)
		{
			var planner = new PlannerBlock();

			// The length of a segment of forward movement in mm
			planner.Millimeters = Math.Sqrt(Math.Pow(_moveMillimetersProj[0], 2) + Math.Pow(_moveMillimetersProj[1], 2) + Math.Pow(_moveMillimetersProj[2], 2));

			// Movement of the extruders only
			if (planner.Millimeters < 0.001)
				planner.Millimeters = Math.Sqrt(Math.Pow(_moveMillimetersProj[3], 2) + Math.Pow(_moveMillimetersProj[4], 2));

			// Slippage, a shorter block is ignored
			if (planner.Millimeters < 0.03)
				return;

			// Marking the current tail busy freezes its BlockTime before the new block is added.
			if (_plannerBlockQueue.Count > 0)
				_plannerBlockQueue.Tail.IsBusy = true;

			_plannerBlockQueue.Enqueue(planner);
			if (isFastBufferCalculation)
				_prevBlockTimeIndexes.Enqueue(_prevBlockTimes.Count - 1);

			// The buffer is full: the oldest block is executed
			if (_plannerBlockQueue.IsFull)
			{
				double blockTime = _plannerBlockQueue.Dequeue().BlockTime;
				_times.AddTimeConsumption(blockTime, _currentEntityType);

				if (isFastBufferCalculation)
					_prevBlockTimes[_prevBlockTimeIndexes.Dequeue()] = blockTime;
			}

			double[] axisMillimeters = _calculateAxisInstantSpeedsProjection(_moveMillimetersProj);

			// This is the speed per millimetre of path. For example, 50 mm/s over a 10 mm block
			// gives 5, so an axis moving 6 mm gets a speed of 30 mm/s.
			double speedModifier = _moveSpeedSet / planner.Millimeters;

			double[] speedProjections = new double[_axisCountForAdjustment];
			for (int i = 0; i < speedProjections.Length; i++)
			{
				speedProjections[i] = axisMillimeters[i] * speedModifier;
			}

			planner.NominalSpeed = planner.Millimeters * speedModifier;

			_buildPlannerAccelerationCurves(axisMillimeters, planner);

			double maxEntrySpeed = _maxBlockEntrySpeed(speedProjections, planner);
			planner.MaxEntrySpeed = _computeNewEntrySpeedMaximumAllowed(maxEntrySpeed, speedProjections, planner);

			double maxAllowableSpeed = _maxAllowableSpeed(-planner.Acceleration, _minSpeedXy, planner.Millimeters);
			// A new block always enters at the minimum speed. The passes over the buffer then
			// raise it.
			planner.EntrySpeed = _minSpeedXy;

			// The nominal speed can be reached within the block
			if (planner.NominalSpeed <= maxAllowableSpeed)
			{
				// Both branches request recalculation. Only the flag on reaching the nominal speed
				// differs, and it lets later passes skip speed limiting for this block.
				planner.NeedRecalculate = true;
				planner.IsBlockEnoughLegthToNominal = true;
			}
			else
				planner.NeedRecalculate = true;

			_movePrevNominalSpeed = planner.NominalSpeed;
			_moveRealSpeedPrev = maxEntrySpeed;

			for (int i = 0; i < _moveRealSpeedPrevAxisProj.Length; i++)
				_moveRealSpeedPrevAxisProj[i] = speedProjections[i];

			_calculateTrapezoidForBlockPlanner();
		}

		/// <summary>
		/// Calculate the maximum allowed entry speed in the current block from the end of the previous block
		/// </summary>
		/// <returns></returns>
		double _computeNewEntrySpeedMaximumAllowed(double maxEntrySpeed, double[] speedProjections, PlannerBlock block)
		{
			int limitedAxisCount = 0;

			double newSpeed;
			if (!_plannerBlockQueue.IsEmpty && _movePrevNominalSpeed > 0.000001)
			{
				newSpeed = Math.Min(block.NominalSpeed, _movePrevNominalSpeed);

				double jerkFactor = 1;
				double speedRatio = newSpeed / _movePrevNominalSpeed;

				for (int i = 0; i < _axisCountForAdjustment; i++)
				{
					double prevAxisSpeed = _moveRealSpeedPrevAxisProj[i] * speedRatio;
					double axisSpeed = speedProjections[i];

					if (limitedAxisCount != 0)
					{
						prevAxisSpeed *= jerkFactor;
						axisSpeed *= jerkFactor;
					}

					// This is the speed change on one axis at the junction. When both speeds have
					// the same sign it is their difference. When the signs differ it is the larger
					// of the two magnitudes, not their sum. For example, 10 then 4 gives 6, and 10
					// then -4 gives 10.
					var axisJerk = prevAxisSpeed > axisSpeed ? axisSpeed > 0 || prevAxisSpeed < 0 ? prevAxisSpeed - axisSpeed : Math.Max(prevAxisSpeed, -axisSpeed) : axisSpeed < 0 || prevAxisSpeed > 0 ? axisSpeed - prevAxisSpeed : Math.Max(-prevAxisSpeed, axisSpeed);

					var axisMaxJerk = _arrayJerk[i];
					if (axisJerk > axisMaxJerk)
					{
						// The factors multiply, so every axis over its limit scales the junction
						// down further. Later axes are then compared using the already scaled
						// speeds.
						jerkFactor *= axisMaxJerk / axisJerk;
						limitedAxisCount++;
					}
				}

				if (limitedAxisCount != 0)
					newSpeed *= jerkFactor;

				// The product is computed through a float literal. The result only needs to be a
				// little under newSpeed.
				double jerkXy = newSpeed * 0.99f;

				// When both the previous real speed and the jerk-limited entry speed exceed the
				// junction speed, the block is treated as starting from a halt and takes
				// maxEntrySpeed.
				if (_moveRealSpeedPrev > jerkXy && maxEntrySpeed > jerkXy)
				{
					block.IsStartFromHalt = true;
					newSpeed = maxEntrySpeed;
				}
			}
			else
			{
				// With an empty buffer, or when the previous block had no speed, no junction
				// exists and the block is entered from a halt.
				block.IsStartFromHalt = true;
				newSpeed = maxEntrySpeed;
			}
			return newSpeed;
		}

		/// <summary>
		/// Calculate the restriction of the entry speed by the jerk in the channels
		/// </summary>
		/// <returns>Maximum entry speed of the current block</returns>
		double _maxBlockEntrySpeed(double[] speedProjections, PlannerBlock block)
		{
			double maxEntrySpeed = block.NominalSpeed;
			int limitedAxisCount = 0;

			for (int axis = 0; axis < _axisCountForAdjustment; axis++)
			{
				var axisSpeed = Math.Abs(speedProjections[axis]);
				var axisMaxJerk = _arrayJerk[axis];

				// Check whether there is a speed exceedance
				if (axisSpeed > axisMaxJerk)
				{
					if (limitedAxisCount != 0)
					{
						double maxJerkSpeed = axisMaxJerk * block.NominalSpeed;
						if (axisSpeed * maxEntrySpeed > maxJerkSpeed)
							maxEntrySpeed = maxJerkSpeed / axisSpeed;
					}
					else
					{
						limitedAxisCount++;
						maxEntrySpeed = axisMaxJerk;
					}
				}
			}
			return maxEntrySpeed;
		}

		/// <summary>
		/// Projection of the movement onto the motors depending on the kinematics
		/// </summary>
		/// <param name="axisMillimeters">Movement along each axis</param>
		/// <returns>Movement of each motor</returns>
		double[] _calculateAxisInstantSpeedsProjection(double[] axisMillimeters)
		{
			double[] projections = new double[_axisCountForAdjustment];

			switch (_kinematicsType)
			{
				case KinematicsType.CoreXY:
					// On CoreXY each motor drives x+y or x-y. For example, x = 3 and y = 4 give
					// motor moves of 7 and -1. Any other kinematics type leaves the first three
					// motors at zero.
					projections[0] = axisMillimeters[0] + axisMillimeters[1];
					projections[1] = axisMillimeters[0] - axisMillimeters[1];
					projections[2] = axisMillimeters[2];
					break;
				case KinematicsType.Cartesian:
					projections[0] = axisMillimeters[0];
					projections[1] = axisMillimeters[1];
					projections[2] = axisMillimeters[2];
					break;
			}

			projections[3] = axisMillimeters[3];
			projections[4] = axisMillimeters[4];

			return projections;
		}

		/// <summary>
		/// Calculate trapezoids of blocks depending on the speed of movement
		/// </summary>
		void _calculateTrapezoidForBlockPlanner()
		{
			_conformPlannerMaxEntrySpeed();
			_forwardPlannerGetLimits();
			_forwardPlannerCalculateLimits();
		}

		/// <summary>
		/// Calculate the acceleration of the block limited by the acceleration of each axis
		/// </summary>
		void _buildPlannerAccelerationCurves(double[] axisMillimeters, PlannerBlock block)
		{
			// Starting from the largest int means the first moving axis always sets the limit.
			// Each later axis can only lower it.
			block.Acceleration = int.MaxValue;

			// Movement of the extruders only
			if (Math.Abs(axisMillimeters[0]) < 0.001 && Math.Abs(axisMillimeters[1]) < 0.001 && Math.Abs(axisMillimeters[2]) < 0.001)
			{
				block.Acceleration = _retractAcceleration;
				return;
			}

			for (int i = 0; i < _axisCountForAdjustment; i++)
			{
				if (Math.Abs(axisMillimeters[i]) > 0)
				{
					// Projection of the maximum acceleration per axis
					double maxAxisAcceleration = Math.Abs(_arrayAcceleration[i] * block.Millimeters);

					// Adjust the maximum acceleration of this axis
					if (Math.Abs(block.Acceleration * axisMillimeters[i]) > maxAxisAcceleration)
						block.Acceleration = Math.Abs(maxAxisAcceleration / axisMillimeters[i]);
				}
			}
		}

		/// <summary>
		/// Backward pass through the buffer: entry speeds at the junctions
		/// </summary>
		void _conformPlannerMaxEntrySpeed()
		{
			// The backward pass needs at least four queued blocks. With fewer blocks, entry speeds
			// come only from the forward pass.
			if (_plannerBlockQueue.Count > 3)
			{
				// The start index is masked with the buffer size minus one, so it wraps only if
				// the buffer size is a power of two. The same holds for every other index step in
				// this class.
				int graphNode = _plannerBlockQueue.TailIndex + 2 & _blocksBufferSize - 1;

				var section = _prevNodeIndex(_plannerBlockQueue.HeadIndex);
				var peek = _plannerBlockQueue.Peek(section);
				do
				{
					var nextBlock = peek;

					section = _prevNodeIndex(section);
					peek = _plannerBlockQueue.Peek(section);

					// The pass stops at a block that starts from a halt, because no later speed
					// can raise that block's entry speed.
					if (peek.IsStartFromHalt)
						break;

					_backPlannerGetLimits(peek, nextBlock);

				} while (section != graphNode);
			}
		}

		/// <summary>
		/// Backward correction of the entry speed of the block by the entry speed of the next block
		/// </summary>
		/// <param name="buffer"></param>
		/// <param name="graphNextBlock"></param>
		void _backPlannerGetLimits(PlannerBlock buffer, PlannerBlock graphNextBlock)
		{
			if (buffer == null || graphNextBlock == null)
				return;

			var maxEntrySpeed = buffer.MaxEntrySpeed;

			if (Math.Abs(buffer.EntrySpeed - maxEntrySpeed) > 0.001)
			{
				if (buffer.IsBlockEnoughLegthToNominal || maxEntrySpeed <= graphNextBlock.EntrySpeed)
					buffer.EntrySpeed = maxEntrySpeed;
				else
					buffer.EntrySpeed = Math.Min(maxEntrySpeed, _maxAllowableSpeed(-buffer.Acceleration, graphNextBlock.EntrySpeed, buffer.Millimeters));

				buffer.NeedRecalculate = true;
			}
		}

		/// <summary>
		/// Forward pass through the buffer
		/// </summary>
		void _forwardPlannerGetLimits()
		{
			// This is a sliding window of the last three blocks. Each step passes the middle pair
			// on, and the final call handles the last pair.
			PlannerBlock[] graphNodeMap = new PlannerBlock[3];
			for (var graphNode = _plannerBlockQueue.TailIndex; graphNode != _plannerBlockQueue.HeadIndex; graphNode = _nextNodeIndex(graphNode))
			{
				graphNodeMap[0] = graphNodeMap[1];
				graphNodeMap[1] = graphNodeMap[2];
				graphNodeMap[2] = _plannerBlockQueue.Peek(graphNode);

				_forwardSetPreNode(graphNodeMap[0], graphNodeMap[1]);
			}

			_forwardSetPreNode(graphNodeMap[1], graphNodeMap[2]);
		}

		/// <summary>
		/// Update the entry speed of the next node
		/// </summary>
		/// <param name="block"></param>
		/// <param name="graphNextBlock"></param>
		void _forwardSetPreNode(PlannerBlock block, PlannerBlock graphNextBlock)
		{
			if (block == null)
				return;

			if (!block.IsBlockEnoughLegthToNominal && block.EntrySpeed < graphNextBlock.EntrySpeed)
			{
				// Повышение
				var newEntrySpeed = Math.Min(graphNextBlock.EntrySpeed, _maxAllowableSpeed(-block.Acceleration, block.EntrySpeed, block.Millimeters));
				if (Math.Abs(graphNextBlock.EntrySpeed - newEntrySpeed) > 0.001)
				{
					graphNextBlock.EntrySpeed = newEntrySpeed;
					graphNextBlock.NeedRecalculate = true;
				}
			}
		}

		void _forwardPlannerCalculateLimits()
		{
			var section = _plannerBlockQueue.TailIndex;
			PlannerBlock pastBlock = null, preNode = null;

			for (; section != _plannerBlockQueue.HeadIndex; section = _nextNodeIndex(section))
			{
				pastBlock = preNode;
				preNode = _plannerBlockQueue.Peek(section);

				if (pastBlock != null)
				{
					if (!pastBlock.NeedRecalculate && !preNode.NeedRecalculate)
						continue;

					_calculateBlockProfile(pastBlock, pastBlock.EntrySpeed, preNode.EntrySpeed);
					pastBlock.NeedRecalculate = false;
				}
			}

			if (preNode != null)
			{
				// The newest block has no successor, so it is planned to end at the minimum speed,
				// as if the motion stops after it.
				_calculateBlockProfile(preNode, preNode.EntrySpeed, _minSpeedXy);
				preNode.NeedRecalculate = false;
			}
		}

		void _calculateBlockProfile(PlannerBlock block, double entrySpeed, double nextEntrySpeed)
		{
			double accelerationDistance = _calculateTrapeziumTrianDistance(entrySpeed, block.NominalSpeed, block.Acceleration);

			double decelerationDistance = _calculateTrapeziumTrianDistance(block.NominalSpeed, nextEntrySpeed, -block.Acceleration);

			double plateauDistance = block.Millimeters - accelerationDistance - decelerationDistance;

			// The nominal speed is not reached: triangle profile
			if (plateauDistance < 0)
			{
				accelerationDistance = _calculateAccelerationDecelerationDistance(entrySpeed, nextEntrySpeed, block.Acceleration, block.Millimeters);

				if (accelerationDistance < 0)
					accelerationDistance = 0;

				accelerationDistance = Math.Min(accelerationDistance, block.Millimeters);
				plateauDistance = 0;
			}

			// Time is computed only while the block is the newest in the buffer. Once a later
			// block is queued, IsBusy is set and the stored BlockTime no longer changes.
			if (!block.IsBusy)
			{
				decelerationDistance = block.Millimeters - accelerationDistance - plateauDistance;
				// The peak speed is rebuilt from the stored entry speed and the acceleration
				// distance. On a triangle profile this peak lies below the nominal speed.
				double nominalSpeed = Math.Sqrt(Math.Pow(block.EntrySpeed, 2) + 2 * accelerationDistance * block.Acceleration);

				block.BlockTime = 0;

				if (accelerationDistance > 0)
				{
					block.BlockTime += (nominalSpeed - entrySpeed) / block.Acceleration;
				}

				if (plateauDistance > 0)
				{
					block.BlockTime += plateauDistance / nominalSpeed;
				}

				if (decelerationDistance > 0)
				{
					block.BlockTime += (nextEntrySpeed - nominalSpeed) / -block.Acceleration;
				}
			}
		}

		double _calculateTrapeziumTrianDistance(double entrySpeed, double exitSpeed, double acceleration)
		{
			if (Math.Abs(acceleration) < 0.001)
				return 0;
			// This gives the distance from v² = v0² + 2ad. Going from 0 to 50 mm/s at 1000 mm/s²
			// takes 2500 / 2000 = 1.25 mm. A negative acceleration gives the deceleration
			// distance.
			return (exitSpeed * exitSpeed - entrySpeed * entrySpeed) / (acceleration * 2);
		}

		double _calculateAccelerationDecelerationDistance(double entrySpeed, double exitSpeed, double acceleration, double millimetrs)
		{
			if (Math.Abs(acceleration) < 0.001)
				return 0;
			// This is the distance at which acceleration from entrySpeed meets deceleration to
			// exitSpeed. With a = 1000, length 10 and both speeds 0, it is (20000 - 0 + 0) / 4000
			// = 5 mm, so the peak is at mid-block.
			return (acceleration * 2 * millimetrs - entrySpeed * entrySpeed + exitSpeed * exitSpeed) / (acceleration * 4);
		}

		double _maxAllowableSpeed(double acceleration, double targetSpeed, double distance)
		{
			// Callers pass a negative acceleration, so the result is sqrt(target² + 2|a|d). This
			// is the highest speed from which the target is still reachable within the distance.
			// For example, target 0.05, a = 1000 and d = 10 give about 141 mm/s.
			return Math.Sqrt(targetSpeed * targetSpeed - 2 * acceleration * distance);
		}
		#endregion

		#region Helper fuctions
		int _nextNodeIndex(int plan)
		{
			// This parses as (plan + 1) & (size - 1). With a size of 16, index 15 wraps to 0. A
			// size that is not a power of two gives wrong neighbours.
			return plan + 1 & _blocksBufferSize - 1;
		}

		int _prevNodeIndex(int plan)
		{
			// This parses as (plan - 1) & (size - 1). With a size of 16, index 0 wraps back to 15.
			return plan - 1 & _blocksBufferSize - 1;
		}

		void _maxXyAcceleration(double accel)
		{
			// Only X and Y are changed. The value remains in effect for later calls on this
			// instance.
			_arrayAcceleration[0] = accel;
			_arrayAcceleration[1] = accel;
		}

		void _maxXyJerk(double velocity)
		{
			_arrayJerk[0] = velocity;
			_arrayJerk[1] = velocity;
		}
		#endregion
	}
}
