#!/usr/bin/env bash
# Private two-host LAN for NCOM_CONFIG (not part of the program): network namespaces ncom-pc
# (10.77.0.1/24, the PC) and ncom-dev (10.77.0.2-5/24, the devices), joined by one veth pair,
# with no default route. Starts the device stand-in ncom_device.py in ncom-dev, runs COMMAND
# in ncom-pc, then stops the stand-in, removes both namespaces and exits with COMMAND's status.
# usage: stubs/lan.sh COMMAND...   (as root; log: $NCOM_LOG, firmware store: $NCOM_STORE)
set -u
here=$(cd "$(dirname "$0")" && pwd)
export NCOM_LOG=${NCOM_LOG:-/tmp/ncom-device.log}
export NCOM_STORE=${NCOM_STORE:-/tmp/ncom-store}
DEVICES=(
  "10.77.0.2,C3,C1,Line-A,admin:admin,udp"
  "10.77.0.3,33,C1,Can-B,admin:admin,dhcp"
  "10.77.0.4,A1,C6,Air-C,admin:admin"
  "10.77.0.5,A3,C6,Air-E,operator:air-e-2026"
  "10.78.0.9,D7,C7,Far-D"
)

cleanup() {
  [ -n "${dev_pid:-}" ] && kill "$dev_pid" 2>/dev/null && wait "$dev_pid" 2>/dev/null
  ip netns del ncom-pc 2>/dev/null
  ip netns del ncom-dev 2>/dev/null
  rm -rf /etc/netns/ncom-pc
}
cleanup
trap 'cleanup; exit 130' INT TERM

ip netns add ncom-pc
ip netns add ncom-dev
ip link add ncom-pc0 netns ncom-pc type veth peer name ncom-dev0 netns ncom-dev
ip -n ncom-pc addr add 10.77.0.1/24 dev ncom-pc0
for i in 2 3 4 5; do ip -n ncom-dev addr add 10.77.0.$i/24 dev ncom-dev0; done
for ns in ncom-pc ncom-dev; do
  ip -n $ns link set lo up
  ip -n $ns link set ncom-$([ $ns = ncom-pc ] && echo pc || echo dev)0 up
done
# The program finds its adapters from its host name: in ncom-pc that name is 10.77.0.1.
mkdir -p /etc/netns/ncom-pc
printf '127.0.0.1 localhost\n10.77.0.1 %s\n' "$(hostname)" > /etc/netns/ncom-pc/hosts

: > "$NCOM_LOG"
ip netns exec ncom-dev python3 "$here/ncom_device.py" --log "$NCOM_LOG" --store "$NCOM_STORE" "${DEVICES[@]}" &
dev_pid=$!
for _ in $(seq 50); do
  grep -q listening "$NCOM_LOG" && break
  sleep 0.1
done
grep -q listening "$NCOM_LOG" || { echo "device stand-in did not start" >&2; cleanup; exit 1; }

ip netns exec ncom-pc "$@"
rc=$?
cleanup
exit $rc
